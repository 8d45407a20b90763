/*
 * Drives the path material's "_Status" float from a per-point value list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetPathOffset : MonoBehaviour {
    public List<float> offsets;

    public Material material;

    public void SetMaterialOffset(int index)
    {
        // An index outside the list gives 1.
        float offset = offsets.Count <= index || index < 0 ? 1 : offsets[index];

        material.SetFloat("_Status", offset);
    }
}
