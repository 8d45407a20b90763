/*
 * Holds one roadmap point; clicking it builds a random race for that point and opens the
 * mode-selection window.
 */
using UnityEngine;
using ObreDor;

public class PointInfoView : MonoBehaviourExt
{
    private PointModel model;
    private bool locked;

    public void SetPointInformation(PointModel model, bool locked)
    {
        this.model = model;
        this.locked = locked;
    }


    void OnClick()
    {
        // Stored statically so RoadmapStartButton can read it when the window opens.
        PickRaceMode.createdRandom = PickRaceMode.CreateRandom(model.index);


        Windows.Show(WindowType.SelectModeRoadMap);
    }
}
