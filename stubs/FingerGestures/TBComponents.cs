// Stand-in for FingerGestures' toolbox components (TBTap, TBFingerDown, TBFingerUp): the host fires their events.
using UnityEngine;

public class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T sender) where T : TBComponent;

	/// <summary>Gestures reach only enabled components on active objects.</summary>
	protected bool CanFire
	{
		get { return enabled && gameObject.activeInHierarchy; }
	}
}

public class TBTap : TBComponent
{
	public event EventHandler<TBTap> OnTap;

	/// <summary>Host hook: a tap on this object.</summary>
	public void RaiseTap()
	{
		if (CanFire && OnTap != null) OnTap(this);
	}
}

public class TBFingerDown : TBComponent
{
	public event EventHandler<TBFingerDown> OnFingerDown;

	/// <summary>Host hook: a finger pressed on this object.</summary>
	public void RaiseFingerDown()
	{
		if (CanFire && OnFingerDown != null) OnFingerDown(this);
	}
}

public class TBFingerUp : TBComponent
{
	public event EventHandler<TBFingerUp> OnFingerUp;

	/// <summary>Host hook: a finger lifted from this object.</summary>
	public void RaiseFingerUp()
	{
		if (CanFire && OnFingerUp != null) OnFingerUp(this);
	}
}
