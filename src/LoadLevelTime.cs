/*
 * Loads the scene named levelName at start. With a positive delay it loads through a WaitAndCall
 * coroutine after delay seconds, otherwise straight away; an empty name only logs an error.
 */
using UnityEngine;

public class LoadLevelTime : MonoBehaviourExt {
    public string levelName;
    public float delay;
	
	void Start () {
        if(string.IsNullOrEmpty(levelName)) {
            Debug.LogError("Scene name is empty");
            return;
        }
        if(delay > 0) {
            StartCoroutine(WaitAndCall(delay, ()=>
            {
                Application.LoadLevel(levelName);
            }));
        }
        else {
            Application.LoadLevel(levelName);
        }
	}
}
