/*
 * Copies the race picked on the roadmap into Race and points the start button at that track's
 * scene, so a point must have been clicked first.
 */
using UnityEngine;

public class RoadmapStartButton : MonoBehaviour {

    public StartRaceButton button;


	void Start () {
        Race.pickRaceMode = PickRaceMode.createdRandom;
        button.scene = RaceManager.MapForResult(PickRaceMode.createdRandom.track);
	}
	
}
