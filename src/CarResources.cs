/*
 * Holds a car's body material and visuals. UpdateDisks replaces each of the four wheel transforms
 * with a fresh instance of one prefab.
 */
using UnityEngine;

public class CarResources : MonoBehaviour 
{
	public Material bodyMaterial;
	public CarVisuals carVisuals;

	public void UpdateDisks(Transform prefab)
	{
		carVisuals.MeshFL = SwapDisk(carVisuals.MeshFL, prefab);
		carVisuals.MeshFR = SwapDisk(carVisuals.MeshFR, prefab);
		carVisuals.MeshRL = SwapDisk(carVisuals.MeshRL, prefab);
		carVisuals.MeshRR = SwapDisk(carVisuals.MeshRR, prefab);
	}

	/// <summary>
	/// The new disk copies the old one's parent, local position, rotation, scale and layer, so it
	/// sits exactly where the old disk was. Unity's Destroy removes the old disk at the end of the
	/// frame.
	/// </summary>
	private Transform SwapDisk(Transform oldDisk, Transform prefab)
	{
		Transform newDisk = Instantiate(prefab) as Transform;
		newDisk.parent = oldDisk.parent;
		newDisk.localPosition = oldDisk.localPosition;
		newDisk.localRotation = oldDisk.localRotation;
		newDisk.localScale = oldDisk.localScale;
		newDisk.gameObject.layer = oldDisk.gameObject.layer;
		Destroy(oldDisk.gameObject);
		return newDisk;
	}
}
