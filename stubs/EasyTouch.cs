// Stand-in for the bought touch-gesture package: its static touch events, and Play, which plays one
// touch from a start point to an end point on the screen (x right, y up).
using System;
using UnityEngine;

public class Gesture
{
	public EasyTouch.SwipeDirection swipe;
}

public static class EasyTouch
{
	public enum SwipeDirection { None, Left, Right, Up, Down }

	public static event Action<Gesture> On_TouchDown, On_TouchUp, On_Swipe;

	public static void Play (Vector3 start, Vector3 end)
	{
		float dx = end.x - start.x, dy = end.y - start.y;
		var gesture = new Gesture ();
		On_TouchDown?.Invoke (gesture);
		if (dx != 0 || dy != 0) {
			gesture.swipe = Math.Abs (dx) >= Math.Abs (dy) ? (dx < 0 ? SwipeDirection.Left : SwipeDirection.Right)
				: (dy < 0 ? SwipeDirection.Down : SwipeDirection.Up);
			On_Swipe?.Invoke (gesture);
		}
		On_TouchUp?.Invoke (gesture);
	}
}
