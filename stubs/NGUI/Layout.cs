// Stand-in for NGUI's UIGrid, UIScrollView and UICenterOnChild: layout by cells, centering without animation.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool hideInactive = true;

	/// <summary>Lays the children out in one row, cellWidth apart, in hierarchy order.</summary>
	public void Reposition()
	{
		int i = 0;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform child = transform.GetChild(c);
			if (hideInactive && !child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(i * cellWidth, 0f, child.localPosition.z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls back to the start; nothing is scrolled here, so there is nothing to undo.</summary>
	public void ResetPosition() { }
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>Raised when a centering ends.</summary>
	public OnFinished onFinished;

	public GameObject centeredObject { get; private set; }

	/// <summary>Centers on the target at once (the flag only chooses the animation in NGUI) and raises onFinished.</summary>
	public void CenterOn(Transform target, bool instant)
	{
		centeredObject = target != null ? target.gameObject : null;
		if (onFinished != null) onFinished();
	}
}
