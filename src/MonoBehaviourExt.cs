using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base behaviour with timing helpers, parenting and a destroy event.
/// </summary>
public class MonoBehaviourExt : MonoBehaviour
{
	public enum ParentType
	{
		Default,
		NoRotation,
	}

	public event Action<MonoBehaviourExt> OnDestroyEvent;

	public Vector3 position
	{
		get { return this.transform.position; }
		set { this.transform.position = value; }
	}

	public Vector3 localPosition
	{
		get { return this.transform.localPosition; }
		set { this.transform.localPosition = value; }
	}

	protected virtual void OnDestroy()
	{
		if (this.OnDestroyEvent != null) this.OnDestroyEvent(this);
	}

	/// <summary>
	/// Waits in game time, so a pause (timeScale 0) holds the callback back.
	/// </summary>
	public IEnumerator WaitAndCall(float seconds, Action callback)
	{
		yield return new WaitForSeconds(seconds);
		if (callback != null) callback();
	}

	/// <summary>
	/// Waits in real time, so it also ends while the game is paused.
	/// </summary>
	public IEnumerator WaitForSecondsFixed(float seconds)
	{
		var end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end) yield return null;
	}

	/// <summary>
	/// Puts the object at the parent's origin with scale one; NoRotation leaves the rotation as it is.
	/// </summary>
	public void SetParent(Transform parent, ParentType type = ParentType.Default)
	{
		this.transform.parent = parent;
		this.transform.localPosition = Vector3.zero;
		this.transform.localScale = Vector3.one;
		if (type == ParentType.Default) this.transform.localRotation = Quaternion.identity;
	}

	public static T Instantiate<T>(T original) where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.Instantiate(original);
	}
}
