using UnityEngine;

public class ShadowBob : MonoBehaviourExt {

	public float offset = 0.1f;
	public float yCoord;
	private Vector3 earth;
	public bool forward = true;
	private Vector3 initialPos;
	private Color color;
	void Start () {
		initialPos = transform.localPosition;
		color = Color.black;
	}

	// Update is called once per frame
	void Update () {
		// Restoring the local position first gives this frame's real height, not last frame's
		// flattened y.
		transform.localPosition = initialPos;
		earth = transform.position;
		float height = earth.y;
		earth.y = yCoord + offset;
		transform.position = earth;
		if(forward){
			transform.rotation = Quaternion.LookRotation(-Vector3.up, transform.parent.forward);
		}
		else{
			transform.rotation = Quaternion.LookRotation(-Vector3.up, -transform.parent.forward);
		}
		if (height>.1f){
			// Fades with height: at 1.5 units alpha is 0.5.
			color.a = 1.0f - height/3.0f;
		}
		else{
			color.a = 1.0f;
		}
		if(renderer!=null){
			renderer.material.color = color;
		}
	}
}
