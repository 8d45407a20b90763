/*
 * On click, deactivates every object in toDisable and then activates toEnable, so toEnable ends up
 * active even if it is also listed in toDisable.
 */
using UnityEngine;

public class changeCarFakeButton : MonoBehaviour {

    public GameObject toEnable;
    public GameObject[] toDisable;

    void OnClick()
    {
        foreach(GameObject go in toDisable)
        {
            go.SetActive(false);
        }

        toEnable.SetActive(true);
    }

	void Update () {
	
	}
}
