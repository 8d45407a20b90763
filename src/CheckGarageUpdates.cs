/*
 * On Start, shows the icon only when GarageItemsObserver reports updates.
 */
using UnityEngine;

public class CheckGarageUpdates : MonoBehaviour 
{
    public GameObject icon;
	// Use this for initialization
	void Start () 
    {
        bool hasUpdates = GarageItemsObserver.Instance.CheckUpdates();
        icon.SetActive(hasUpdates);
	}
}
