/*
 * Turns a finger drag into an axis value from the change in world position between frames. Update
 * records where the captured finger is. TweakControl measures the offset from that point,
 * normalizes it when IsAlwaysNormalized is set, stores it as CurrentAxisValues and reports it
 * through OnControllerMoved. It then keeps the new position for the next frame.
 */
using UnityEngine;

/// <summary>
/// CNTouchpad
/// 
/// A touch area to detech relative drag.
/// 
/// To work properly, on this object the transtion and swapping epsilons must not be zero.
/// </summary>
public class CNTouchpad : CNAbstractController
{
    #region IMPLEMENTATION: this region must be the same in CNJoystick and CNTouchpad

    /// <summary>
    /// CNTouchpad ALWAYS uses normalized axe
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private bool _isAlwaysNormalized = true;

    public bool IsAlwaysNormalized
    {
        get
        {
            return _isAlwaysNormalized;
        }

        set
        {
            _isAlwaysNormalized = value;
        }
    }

    public Vector3 PreviousPosition
    {
        get; set;
    }
    #endregion

    #region overrides: coupled with CNJoystick

    protected virtual void Update()
    {
        // When TweakIfNeeded returns true, the frame is handled and PreviousPosition is not
        // overwritten here.
        if (TweakIfNeeded())
        {
            return;
        }
        Touch fingerCaptured;
        var isFingerCaptured = IsTouchCaptured(out fingerCaptured);
        if (!isFingerCaptured)
        {
            return;
        }
        // Seeds the reference point, so the first delta is measured from where the finger touched
        // down rather than from an old position.
        PreviousPosition = ParentCamera.ScreenToWorldPoint(fingerCaptured.position);
    }

    override protected void TweakControl(Vector2 touchPosition)
    {

        var currentPosition = ParentCamera.ScreenToWorldPoint(touchPosition);
        // Example: a move from (0,0) to (3,4) gives a delta of (3,4), which normalizes to
        // (0.6,0.8). With normalizing on, every nonzero drag reports length 1 whatever its speed.
        var tweakedControlValue = currentPosition - PreviousPosition;

        if (IsAlwaysNormalized)
        {
            tweakedControlValue.Normalize();
        }
        
        // The Vector3 delta is stored in a Vector2 property, so its z part is dropped.
        CurrentAxisValues = tweakedControlValue;
        OnControllerMoved(tweakedControlValue);

        // remember current touch for next frame
        PreviousPosition = currentPosition;
    }
    #endregion
}
