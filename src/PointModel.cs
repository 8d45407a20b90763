/*
 * Serializable per-point progress; a point counts as passed once it has stars.
 */
using UnityEngine;

[System.Serializable]
public class PointModel
{
    public int stars;

    public int index;

    public bool IsPassed
    {
        get
        {
            return stars > 0;
        }
    }
}
