/*
 * Receiver for the attack-city vote pulse; it overrides nothing from BaseReceive.
 */
using UnityEngine;

public class AtkCityTaskVoteReceive : BaseReceive
{
}
