/*
 * Pairs a Vector3 position with a float delay, both zero by default.
 */
using UnityEngine;

public struct PositionAndDelay {
	public Vector3 position;
	public float delay;
}
