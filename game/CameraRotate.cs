/*
 * Turns EasyTouch swipe gestures into a camera target rotation. Handlers are attached while the
 * component is enabled and detached on disable or destroy. A left or right swipe sets a static
 * target angle of -45 or 45 degrees, and the touch-down and touch-up handlers do nothing.
 */
using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// Sets the camera's target rotation from touch swipes.
/// </summary>
public class CameraRotate : MonoBehaviour 
{
	GameObject obj;
	
	/// <summary>
	/// Static, so all instances share one value; it stays 0 until the first left or right swipe.
	/// </summary>
	private static float  TargetRotationX=0;
	private static Dictionary<string, int> lookup; 

    void OnEnable()
    {
        // Pairs with the removal in OnDisable, so re-enabling does not stack duplicate handlers.
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_Swipe += On_Swipe;
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    void OnDisable()
    {
        UnsubscribeEvent();
    }

    /// <summary>
    /// OnDestroy
    /// </summary>
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    /// <summary>
    /// Runs from both OnDisable and OnDestroy; removing a handler that is not attached leaves a C#
    /// event unchanged, so the second call has no effect.
    /// </summary>
    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_Swipe -= On_Swipe;
    }

	void Start()
	{

	}

	
	void Update()
	{
	}
    void On_TouchUp(Gesture gesture)
    {

    }
    void On_TouchDown(Gesture gesture)
    {

    }
    void On_Swipe(Gesture gesture)
    {
        // the swipe direction
        switch (gesture.swipe.ToString())
        {
            case "Left":
                TargetRotationX = -45;
                break;
            case "Right":
                TargetRotationX = 45;
                break;
        }
    }
}
