/*
 * Only holds inspector-set references to flare, reflection, light beam and LOD objects.
 */
using UnityEngine;

public class mobCarVisuals : MonoBehaviour
{
	public GameObject[] frontFlares;
	public GameObject[] frontFlaresReflections;
	public GameObject[] backFlares;
	public GameObject[] backFlaresReflections;
	public GameObject lightBeam;
	public GameObject reflectionLOD;
}
