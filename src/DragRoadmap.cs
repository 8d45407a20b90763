/*
 * Pans the roadmap by drag deltas scaled per axis.
 */
using UnityEngine;

public class DragRoadmap : MonoBehaviourExt {
    public Vector3 drag;

    void Start () {
        // Makes this object receive NGUI events that hit no collider.
        UICamera.fallThrough = gameObject;
    }

    void OnDrag (Vector2 delta)
    {
        Vector3 mv = new Vector3(drag.x * delta.x, drag.y * delta.y);

        localPosition = localPosition + mv;
        
    }


}
