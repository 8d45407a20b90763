/*
 * Keeps this game object alive across scene loads, starting from Start.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class DontDestroy : MonoBehaviour 
{
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
}
