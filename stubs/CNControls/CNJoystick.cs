// Stands in for CN Controls' CNJoystick (the on-screen joystick asset). A touch captured in its area
// moves its "Stick" child from its "Base" child toward the finger, at most DragRadius away, and
// reports that offset over DragRadius as the axis; when the finger lifts, the stick goes back onto
// the base and the axis to zero.
using UnityEngine;

public class CNJoystick : CNAbstractController
{
	public float DragRadius = 100f;

	protected virtual void Update ()
	{
		if (TweakIfNeeded()) {
			return;
		}
		Touch capturedTouch;
		if (IsTouchCaptured(out capturedTouch)) {
			TweakControl(capturedTouch.position);
		}
	}

	protected override void TweakControl (Vector2 touchPosition)
	{
		Transform stickBase = transform.Find("Base");
		Vector3 offset = ParentCamera.ScreenToWorldPoint(touchPosition) - stickBase.position;
		offset.z = 0;
		if (offset.magnitude > DragRadius) {
			offset = offset.normalized * DragRadius;
		}
		transform.Find("Stick").position = stickBase.position + offset;
		Vector3 axis = offset / DragRadius;
		CurrentAxisValues = axis;
		OnControllerMoved(axis);
	}

	protected override void ResetControlState ()
	{
		base.ResetControlState();
		transform.Find("Stick").position = transform.Find("Base").position;
	}
}
