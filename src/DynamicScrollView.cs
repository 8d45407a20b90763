/*
 * Fills a grid inside a scroll view with objects from a delegate and keeps them in currentItems,
 * so the next rebuild can destroy them first. Init clears the old items and asks the delegate for
 * Count objects by index. It then parents each object under the grid, repositions the grid and
 * resets the scroll position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DynamicScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	public UIGrid grid;

	public ScrollViewDelegate scrollDelegate;

	public bool initOnStart;

	public readonly List<GameObject> currentItems = new List<GameObject>();

	private void Start()
	{
		if (this.initOnStart)
		{
			this.Init();
		}
	}

	public void Clear()
	{
		foreach (GameObject gameObject in this.currentItems)
		{
			UnityEngine.Object.Destroy(gameObject.gameObject);
		}
		this.currentItems.Clear();
	}

	[ContextMenu("Init scroll")]
	public void Init()
	{
		// Without a delegate, an OK dialog is shown and the existing items stay in place.
		if (this.scrollDelegate == null)
		{
			GUIWaiter.Instance.ShowDialog();
			return;
		}
		this.Clear();
		int count = this.scrollDelegate.Count;
		for (int i = 0; i < count; i++)
		{
			GameObject gameObject = this.scrollDelegate.ObjectAtIndex(i);
			gameObject.SetParent(this.grid.gameObject);
			this.currentItems.Add(gameObject);
		}
		this.grid.Reposition();
		this.scrollView.ResetPosition();
	}

	public GameObject GetObjectAt(int index)
	{
		// Indexes follow the delegate's order, and an index outside currentItems throws.
		return this.currentItems[index];
	}
}
