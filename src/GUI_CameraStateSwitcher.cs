/*
 * Switches the main camera between the OUT and IN zoom states through Toggle, the F and G keys, or
 * a two-finger pinch. Start records each GUI element's shown flag and takes Camera.main. It also
 * picks the zoom-in field of view from the screen's aspect ratio. The pinch handlers compare the
 * finger spread at the start and end of a gesture to choose between PinchUp and PinchDown.
 */
using Holoville.HOTween;
using System.Collections.Generic;
using UnityEngine;

public partial class GUI_CameraStateSwitcher : MonoBehaviour
{
	[HideInInspector]
	public enum camState
	{
		OUT,
		IN
	}

	public float timeToSwitch = 1.3f;

	public float pinchGestureDistance = 20f;

	[HideInInspector]
	public GUI_CameraStateSwitcher.camState state;

	public Showable[] GuiElements;

	private List<bool> showableStates;

	public Showable LogoTexture;

	public float zoomInFov = 25f;

	public float zoomInDistance = 15f;

	[HideInInspector]
	public Tweener pinchTweener;

	[HideInInspector]
	public Tweener zoomTweener;

	[HideInInspector]
	public Tweener znearTweener;

	[HideInInspector]
	public Tweener[] topElementsTweener;

	[HideInInspector]
	public Tweener[] bottomElementsTweener;

	[HideInInspector]
	public Tweener[] leftElementsTweener;

	[HideInInspector]
	public Tweener[] rightElementsTweener;

	[HideInInspector]
	public Camera cam;

	public float zoomOutFov = 24f;

	public float zoomOutDistance = 23f;

	private bool zoomedIn;

	private Vector2 pinchBegin_1;

	private Vector2 pinchBegin_2;

	/// <summary>
	/// The F and G keys call the same methods as spreading and closing a pinch, so zoom can also be
	/// driven from a keyboard.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.F))
		{
			this.PinchUp();
		}
		if (Input.GetKeyDown(KeyCode.G))
		{
			this.PinchDown();
		}
	}

	private void Start()
	{
		this.state = GUI_CameraStateSwitcher.camState.OUT;
		// Entry i records the showed flag of GuiElements[i], in the same order as the array.
		this.showableStates = new List<bool>();
		foreach (Showable showable in this.GuiElements)
		{
			this.showableStates.Add(showable.showed);
		}
		this.cam = Camera.main;
		// The aspect ratio picks the zoom-in FOV. For example, 1024x768 gives 1.33, so 28;
		// 1280x800 gives 1.6, so 26; and 1920x1080 gives 1.78, so 23. A ratio of exactly 1.3 or
		// less also falls through to 23.
		float aspectRatio = (float)Screen.width / Screen.height;
		if (aspectRatio > 1.3f && aspectRatio < 1.45f)
		{
			this.zoomInFov = 28f;
		}
		else if (aspectRatio >= 1.45f && aspectRatio < 1.7f)
		{
			this.zoomInFov = 26f;
		}
		else
		{
			this.zoomInFov = 23f;
		}
	}

	/// <summary>
	/// The pinch events are static, so the handlers are attached only while this component is
	/// enabled and are removed in OnDisable.
	/// </summary>
	private void OnEnable()
	{
		FingerGestures.OnPinchBegin += new FingerGestures.PinchEventHandler(this.FingerGestures_OnPinchBegin);
		FingerGestures.OnPinchEnd += new FingerGestures.PinchEventHandler(this.FingerGestures_OnPinchEnd);
	}

	private void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		this.pinchBegin_1 = fingerPos1;
		this.pinchBegin_2 = fingerPos2;
	}

	private void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		// If the finger distance grew, PinchUp is called; an equal or smaller distance calls
		// PinchDown. For example, a spread from 100 to 180 pixels calls PinchUp.
		float beginDistance = Vector2.Distance(this.pinchBegin_1, this.pinchBegin_2);
		float endDistance = Vector2.Distance(fingerPos1, fingerPos2);
		if (beginDistance < endDistance)
		{
			this.PinchUp();
		}
		else
		{
			this.PinchDown();
		}
	}

	private void OnDisable()
	{
		FingerGestures.OnPinchBegin -= new FingerGestures.PinchEventHandler(this.FingerGestures_OnPinchBegin);
		FingerGestures.OnPinchEnd -= new FingerGestures.PinchEventHandler(this.FingerGestures_OnPinchEnd);
	}

	/// <summary>
	/// From IN, Toggle zooms out with PinchDown; from any other state it calls PinchUp.
	/// </summary>
	public void Toggle()
	{
		if (this.state == GUI_CameraStateSwitcher.camState.IN)
		{
			this.PinchDown();
		}
		else
		{
			this.PinchUp();
		}
	}

	/// <summary>
	/// Flips the logo between shown and hidden based on its showed flag, and does nothing when no
	/// logo is assigned.
	/// </summary>
	private void careTakeScreenshotButton()
	{
		if (this.LogoTexture != null)
		{
			if (this.LogoTexture.showed)
			{
				this.LogoTexture.Hide();
			}
			else
			{
				this.LogoTexture.Show();
			}
		}
	}
}
