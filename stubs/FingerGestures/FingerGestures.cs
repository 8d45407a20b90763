// Stand-in for FingerGestures' global pinch events and TBInputManager's camera list; the host raises the gestures.
using System.Collections.Generic;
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
	/// <summary>The cameras whose objects receive toolbox gestures.</summary>
	public static readonly List<Camera> raycastCameras = new List<Camera>();

	static TBInputManager()
	{
		Engine.Resetting += raycastCameras.Clear;
	}

	public static void AddCamera(Camera cam)
	{
		if (cam != null && !raycastCameras.Contains(cam)) raycastCameras.Add(cam);
	}

	public static void RemoveCamera(Camera cam)
	{
		raycastCameras.Remove(cam);
	}
}
