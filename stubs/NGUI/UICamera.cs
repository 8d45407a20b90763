// Stand-in for NGUI's UICamera: the static event routing the scripts use; no raycasting (there are no UI colliders).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>Receives the events that hit no widget.</summary>
	public static GameObject fallThrough;

	/// <summary>Whether a UI collider is under the screen point: never, here.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		return false;
	}

	/// <summary>Sends an event (e.g. "OnClick") to an active object; the way a host click reaches a script.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
