/*
 * Pages the roadmap views over the saved point models. Init loads the models for the current page,
 * currentOffset to currentOffset plus the view count, into the views. It places the wave marker
 * and path shader at the first point that is not passed. Moving left or right shifts the page by
 * the view count and runs Init again.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointsController : MonoBehaviour
{
    public List<PointInfoView> points;

    private int currentOffset = 0;

    public GameObject waveGO;


    public SetPathOffset pathOffset;


    void Start()
    {
        Init();
    }


    public void Init()
    {
        bool setCarPos = false;
        var models = InstancePool.Get<PointsModelsController>();
        for (int i = 0; i < this.points.Count; i++)
        {
            // With 5 views on the second page, view 0 shows model 5.
            int pointModelToLoad = currentOffset + i;

            var pointModel = models.GetPoint(pointModelToLoad);

            this.points[i].SetPointInformation(pointModel, setCarPos);

            // Only the first point that is not passed moves the marker. For example, if points 0
            // and 1 have stars and point 2 does not, the marker goes to index 2.
            if (!pointModel.IsPassed)
            {
                if (!setCarPos)
                {
                    SetOffset(i);
                    setCarPos = true;
                }
            }
        }

        if (!setCarPos)
        {
            // With every point on the page passed, the marker sits on the last view.
            SetOffset(this.points.Count-1);
        }
    }
    
    void SetOffset(int index)
    {
        waveGO.transform.position = this.points[index].position;

        pathOffset.SetMaterialOffset(index);
    }

    public bool CanMoveRight()
    {
        var models = InstancePool.Get<PointsModelsController>();
        // The next page opens only once every point on this page is passed.
        return models.AllPointsPassed(currentOffset, this.points.Count);
    }

    public void MoveRight()
    {
        currentOffset += points.Count;

        Init();
    }

    public bool CanMoveLeft()
    {
        return currentOffset > 0;
    }

    public void MoveLeft()
    {
        currentOffset -= points.Count;

        Init();
    }
}
