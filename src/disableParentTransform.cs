/*
 * Deactivates the parent object when DisableGameObjectEvent is called, so the object must have a
 * parent.
 */
using UnityEngine;

public class disableParentTransform : MonoBehaviour {
    public void DisableGameObjectEvent() {
        this.transform.parent.gameObject.SetActive(false);
    }
}
