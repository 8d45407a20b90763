/*
 * At Start, hands this object's UILabel to PlayerControl as opposingLaneTime;
 * PlayerControl.instance must already exist.
 */
using UnityEngine;

public class RegisterOL_timeGui : MonoBehaviour {
	
	
	
	void Start () {
		PlayerControl.instance.opposingLaneTime = GetComponent<UILabel>();
	}
	
	
}
