using UnityEngine;

public class mirrorDistortion : MonoBehaviour {

	public AnimationCurve curve;
	public float delay;

	private float timer, time;

	// Use this for initialization
	void Start () {
		// The cycle length is the time of the curve's last key, so a curve with no keys throws
		// here.
		time = curve.keys[curve.length-1].time;
	}

	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;
		// Restarts after the curve time plus delay. During the delay, the curve's wrap mode
		// decides the value.
		if(timer > time+delay)
		{
			timer = 0;

		}
		float value = curve.Evaluate(timer);
		renderer.material.SetFloat("_NomralMix", value);
	}
}
