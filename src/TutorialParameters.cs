/*
 * Declares three serializable enums: radar locations as a three-by-three grid of positions plus
 * custom, an X/Y/Z axis choice, and touch-control states.
 */
using System;

[Serializable]
public enum radarLocationValues
{
	topLeft,
	topCenter,
	topRight,
	middleLeft,
	middleCenter,
	middleRight,
	bottomLeft,
	bottomCenter,
	bottomRight,
	custom
}
[Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z
}

[Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
