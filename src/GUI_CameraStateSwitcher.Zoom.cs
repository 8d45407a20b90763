using Holoville.HOTween;
using UnityEngine;

public partial class GUI_CameraStateSwitcher
{
	/// <summary>
	/// Zooms in on the car and hides the GUI elements.
	/// </summary>
	public void PinchUp()
	{
		if (zoomedIn)
		{
			return;
		}
		zoomedIn = true;
		state = camState.IN;
		foreach (Showable element in GuiElements)
		{
			element.Hide();
		}
		Zoom(zoomInFov, zoomInDistance);
	}

	/// <summary>
	/// Zooms back out and shows the GUI elements that were shown at start.
	/// </summary>
	public void PinchDown()
	{
		if (!zoomedIn)
		{
			return;
		}
		zoomedIn = false;
		state = camState.OUT;
		for (int i = 0; i < GuiElements.Length; i++)
		{
			if (showableStates[i])
			{
				GuiElements[i].Show();
			}
		}
		Zoom(zoomOutFov, zoomOutDistance);
	}

	private void Zoom(float fov, float distance)
	{
		if (zoomTweener != null)
		{
			zoomTweener.Kill();
		}
		if (pinchTweener != null)
		{
			pinchTweener.Kill();
		}
		zoomTweener = HOTween.To(cam, timeToSwitch, new TweenParms().Prop("fieldOfView", fov));
		cameraOrbitGarage orbit = cam.GetComponent<cameraOrbitGarage>();
		if (orbit != null)
		{
			pinchTweener = HOTween.To(orbit, timeToSwitch, new TweenParms().Prop("distance", distance));
		}
	}
}
