/*
 * Declares a callback that receives a string and a loaded UnityEngine.Object asset.
 */
using System;
using UnityEngine;

public delegate void LoadDelegate(string interim, UnityEngine.Object asset);
