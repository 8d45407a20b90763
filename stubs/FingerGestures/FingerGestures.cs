// Stand-in for FingerGestures' global pinch events and TBInputManager's camera calls (no camera list is kept); the host raises the gestures.
using UnityEngine;

public static class FingerGestures
{
	public delegate void PinchEventHandler(Vector2 fingerPos1, Vector2 fingerPos2);

	public static event PinchEventHandler OnPinchBegin;
	public static event PinchEventHandler OnPinchEnd;

	static FingerGestures()
	{
		Engine.Resetting += () => { OnPinchBegin = null; OnPinchEnd = null; };
	}

	/// <summary>Host hook: two fingers start a pinch.</summary>
	public static void RaisePinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		if (OnPinchBegin != null) OnPinchBegin(fingerPos1, fingerPos2);
	}

	/// <summary>Host hook: a pinch ends.</summary>
	public static void RaisePinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		if (OnPinchEnd != null) OnPinchEnd(fingerPos1, fingerPos2);
	}
}

public static class TBInputManager
{
	public static void AddCamera(Camera cam)
	{
	}

	public static void RemoveCamera(Camera cam)
	{
	}
}
