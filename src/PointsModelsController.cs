/*
 * Stores the saved list of point models and registers itself in InstancePool while alive, so views
 * can fetch it with InstancePool.Get.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PointsModelsController : SaveableMonobehaviour, IInstance
{
    [SerializeField]
    private List<PointModel> points;




    public PointModel GetPoint(int index)
    {
        // Creates missing models up to the index, each numbered by its position. A list of 3 asked
        // for index 5 gains models 3, 4 and 5.
        while (index >= points.Count)
        {
            points.Add(new PointModel()
            {
                index = points.Count
            });
        }

        // Saves on every call, whether or not models were added.
        SaveLocal();

        return points[index];
    }

    public bool AllPointsPassed(int start, int count)
    {
        for(int i = start; i<start+count; i++)
        {
            // Models not yet created count as not passed.
            if (points.Count <= i)
            {
                return false;
            }

            if (!points[i].IsPassed)
            {
                return false;
            }
        }

        return true;
    }

    public void Awake()
    {
        this.AddToPool();
    }

    public void OnDestroy()
    {
        this.RemoveFromPool();
    }


}
