using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On-screen controls of one control type, shown only while that type is selected.
/// </summary>
public class UserControlUI : MonoBehaviour
{
	public static readonly List<UserControlUI> controls = new List<UserControlUI>();

	public Constants.ControllType type;

	public GameObject[] elements;

	void Awake()
	{
		controls.Add(this);
	}

	void Start()
	{
		Init();
	}

	void OnDestroy()
	{
		controls.Remove(this);
	}

	public void Init()
	{
		foreach (GameObject element in elements)
		{
			element.SetActive(type == Constants.Default.controllType);
		}
	}
}
