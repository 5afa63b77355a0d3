/*
 * Names the two fade directions as enum values.
 */
using UnityEngine;

public enum TransitionType
{
	FadeIn, FadeOut
}
