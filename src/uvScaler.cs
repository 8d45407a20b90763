using UnityEngine;

public class uvScaler : MonoBehaviour {

	public AnimationCurve curve;

	private float timer, time;

	// Use this for initialization
	void Start () {
		time = curve.keys[curve.length-1].time;
	}

	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;
		if(timer > time)
		{
			timer = 0;

		}
		float value = curve.Evaluate(timer);
		// An offset of (1 - s)/2 keeps the scaled texture centred. For example, scale 0.5 gives
		// offset 0.25, which shows the middle half.
		renderer.material.mainTextureOffset = new Vector2((1-value)/2, (1-value)/2) ;
		renderer.material.mainTextureScale = new Vector2(value, value) ;
	}
}
