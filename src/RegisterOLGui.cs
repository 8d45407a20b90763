/*
 * At Start, registers this GameObject as PlayerControl's opposingLaneGui, so
 * PlayerControl.instance must already exist.
 */
using UnityEngine;

public class RegisterOLGui : MonoBehaviour {
	
	
	
	void Start () {
		PlayerControl.instance.opposingLaneGui = gameObject;
	}
	
	
}
