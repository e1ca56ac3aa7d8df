// Stands in for CN Controls' CNAbstractController (the on-screen joystick/touchpad asset), the base of
// src/CNTouchpad.cs. A touch that begins inside the control's area (TouchZoneSize in world units, i.e.
// pixels as the camera maps screen to world one to one, centred on the control's position) is captured
// by its finger id; while it is held TweakControl gets its position each frame; when it ends the
// control resets. GetAxis reads CurrentAxisValues.
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
	public Vector2 TouchZoneSize = new Vector2(300f, 300f);

	public event Action<Vector3, CNAbstractController> ControllerMovedEvent;
	public event Action<CNAbstractController> FingerLiftedEvent;

	public Vector2 CurrentAxisValues { get; protected set; }
	protected bool IsCurrentlyTweaking { get; set; }
	protected int CapturedFingerId { get; set; }

	protected Camera ParentCamera
	{
		get { return Camera.main; }
	}

	public float GetAxis (string axisName)
	{
		return axisName == "Horizontal" ? CurrentAxisValues.x : CurrentAxisValues.y;
	}

	// While a finger is captured: tweaks with it, or resets when it has ended. True when handled.
	protected virtual bool TweakIfNeeded ()
	{
		if (!IsCurrentlyTweaking) {
			return false;
		}
		foreach (Touch touch in Input.touches) {
			if (touch.fingerId != CapturedFingerId) {
				continue;
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				ResetControlState();
			} else {
				TweakControl(touch.position);
			}
			return true;
		}
		return false;
	}

	// Captures a touch that begins inside the area.
	protected virtual bool IsTouchCaptured (out Touch capturedTouch)
	{
		foreach (Touch touch in Input.touches) {
			Vector3 point = ParentCamera.ScreenToWorldPoint(touch.position) - transform.position;
			if (touch.phase == TouchPhase.Began && Mathf.Abs(point.x) <= TouchZoneSize.x / 2 && Mathf.Abs(point.y) <= TouchZoneSize.y / 2) {
				CapturedFingerId = touch.fingerId;
				IsCurrentlyTweaking = true;
				capturedTouch = touch;
				return true;
			}
		}
		capturedTouch = new Touch();
		return false;
	}

	protected virtual void TweakControl (Vector2 touchPosition)
	{
	}

	protected virtual void ResetControlState ()
	{
		IsCurrentlyTweaking = false;
		CurrentAxisValues = Vector2.zero;
		OnFingerLifted();
	}

	protected void OnControllerMoved (Vector3 input)
	{
		if (ControllerMovedEvent != null) ControllerMovedEvent(input, this);
	}

	protected void OnFingerLifted ()
	{
		if (FingerLiftedEvent != null) FingerLiftedEvent(this);
	}
}
