/*
 * Extends the drag touchpad so that after the finger lifts, the last axis value keeps being
 * reported while it shrinks by SpeedDecay each frame, then snaps to zero.
 */
using UnityEngine;

/// <summary>
/// Throwable joystick
/// </summary>
public class CNThrowableTouchpad: CNTouchpad
{
    #region properties

    /// <summary>
    /// When we move our finger off the joystick and the joystick falls back to its original center position,
    /// the speed of the falling-back is decay'd by this amout overtime each update cycle.
    /// 
    /// The speed is being decay'd to prevent the joystick from fall back abruptly.
    /// </summary>
    [HideInInspector]
    [SerializeField] float _speedDecay = 0.9f;
    public float SpeedDecay
    {
        get
        {
            return _speedDecay;
        }
        set
        {
            _speedDecay = value;
        }
    }

    #endregion

    #region overrides

    /// <summary>
    /// Leaves CurrentAxisValues untouched, so Update can keep decaying the last drag after the
    /// finger lifts.
    /// </summary>
    protected override void ResetControlState()
    {
        IsCurrentlyTweaking = false;
        OnFingerLifted();
    }

    protected override void Update()
    {
        base.Update();
        // For a unit-length value and a decay of 0.9, the squared length falls as 0.81^n and drops
        // under 0.001 after 33 frames. From that frame on the value is zeroed and no more moves
        // are sent.
        if (CurrentAxisValues.sqrMagnitude <= 0.001f)
        {
            CurrentAxisValues = Vector2.zero;
            return;
        }
        CurrentAxisValues *= SpeedDecay;
        OnControllerMoved(CurrentAxisValues);
    }

    #endregion
}
