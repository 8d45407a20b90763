using UnityEngine;

/// <summary>
/// Source of the items a DynamicScrollView lays out.
/// </summary>
public abstract class ScrollViewDelegate : MonoBehaviour
{
	public abstract int Count { get; }

	public abstract GameObject ObjectAtIndex(int index);
}
