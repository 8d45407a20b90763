/*
 * Wraps Unity touch input into static per-frame queries for the first finger: touch down, touch up
 * and tap. isTouchDown and isTap cache their answer for each rendered frame, so repeated calls in
 * one frame agree. The touches property mirrors the first touch into one reused iTouch, which
 * keeps its last values after the finger lifts.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {

	static Vector3 lastMousePosition;
	static int lastMousePositionFrameStamp;
	static Vector2 delta;
	static iTouch[] itouches;
	static bool tap; //Auxiliary saver for last frame tap result - false if not tapped;
	static bool tapPushTemp;
	static float tapPushedStartTime;

	static bool thisFrameTapResult;

	public class iTouch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
		
		public iTouch(Vector2 _position, Vector2 _deltaPosition, int _tapCount)
		{
			position = _position;
			deltaPosition = _deltaPosition;
			tapCount = _tapCount;
			
		}
	}

	private static int lastFrame = -1;

	private static int touchLastFrame = -1;
	private static bool touchDown;
	private static bool thisFrameTouchDownResult;

	private static Vector2 startTapPosition;
	
	public static int touchCount
	{
		get { return Input.touchCount; }
	}

	public static bool isTouchDown()
	{
		if (Time.renderedFrameCount == touchLastFrame)
		{
			return thisFrameTouchDownResult;
		}
		
		if (Input.touchCount > 0)
		{
			touchDown = Input.GetTouch(0).phase == TouchPhase.Began;
		}
		else
		{
			touchDown = false;
		}
		
		thisFrameTouchDownResult = touchDown;
		
		touchLastFrame = Time.renderedFrameCount;
		
		return (touchDown);
	}

	public static bool isTouchUp()
	{
		bool result = false;
		if (Input.touchCount > 0)
		{
			result = Input.GetTouch(0).phase == TouchPhase.Ended;
		}
		return (result);	
	}

	public static bool isTap()
	{
		tap = (touchCount > 0 && touches[0].tapCount > 0);

		// tap is recomputed before the frame check, so the latest state is kept for the next frame
		// even when a cached answer is returned.
		if (Time.renderedFrameCount == lastFrame)
		{
			return thisFrameTapResult;
		}

		//Code placed for tap detection to prevent double tap(detects tap as actually double)
		if (tap && !tapPushTemp)
		{
			tapPushedStartTime = Time.realtimeSinceStartup;
			tapPushTemp = true;
			startTapPosition = touches[0].position;
			return false;
		}
		// A tap counts only on a release within 0.2 seconds of the press. The release point must
		// also be at most 50 pixels from the start and outside the GUI band. Here touches still
		// holds the last touched position.
		if (!tap && tapPushTemp && Time.realtimeSinceStartup < tapPushedStartTime + 0.2f)
		{
			// A rejected release leaves tapPushTemp set until the 0.2 seconds pass; after that the
			// branch below clears it.
			if ((touches[0].position - startTapPosition).magnitude > 50f)
			{
				return false;
			}

			if (checkForGUI(touches[0].position))
			{
				return false;
			}

			lastFrame = Time.renderedFrameCount;
			tapPushTemp = false;

			thisFrameTapResult = true;
			return true;
		}
		if (!tap)
		{
			tapPushTemp = false;
		}


		thisFrameTapResult = false;
		return false;
	}

	static bool checkForGUI(Vector2 click_position)
	{
		// For example, a release at (1000, 400) falls in this band and is not counted as a tap.
		if (click_position.x > 920f && click_position.y > 300f && click_position.y < 530f)
		{
			return true;
		}

		return false;
	}


	public static void resetTap()
	{
		thisFrameTapResult = false;
	}

	public static void lockThisFrameTap()
	{
		lastFrame = Time.renderedFrameCount;
		thisFrameTapResult = false;
	}
	
	public static iTouch[] touches
	{
		get
		{
			if (itouches == null)
			{
				itouches =  new iTouch[1];
				itouches[0] = new iTouch(Vector3.zero, Vector2.zero, 0);					
			}
			if (Input.touchCount > 0)
			{
				itouches[0].position = Input.touches[0].position;
				itouches[0].deltaPosition = Input.touches[0].deltaPosition;
				itouches[0].tapCount = Input.touches[0].tapCount;
			}
			return itouches;
		}
	}
}
