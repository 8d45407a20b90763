/*
 * At Start, deactivates its GameObject if the player has paid once, the bundle identifier equals a
 * fixed value, or force is set.
 */
using UnityEngine;

public class PaydDisabeleObject : MonoBehaviour {		
	public bool force;
	void Start () {
		if(DataModel.PlayerInfo.PaidOnce || BundleUtilities.BundleIdentifier == "com.obredor.roaddrivers" || force)
		{
			this.gameObject.SetActive(false);
		}
	}
	
}
