// Stand-in for the Blur and Grayscale image effects: they hold their settings; nothing is rendered.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public float blurSize = 3f;
}

public class GrayscaleEffect : MonoBehaviour
{
	public float strength = 1f;
}
