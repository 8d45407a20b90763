/*
 * On click, picks the target scene and resets the race combos from the player's saved ones. It
 * then either starts the race and loads the scene, or opens the booster window when a video can be
 * shown.
 */
using UnityEngine;

public class StartRaceButton : MonoBehaviour {
  public string scene;
  public bool reload = false;
	void OnClick()
	{


    if (reload)
      scene = Application.loadedLevelName;
	  Loading.sceneName = scene;

    // A fresh clone on each click keeps one race's boosters out of the player's saved combos.
    Race.raceCombos = DataModel.PlayerInfo.raceCombos.Clone();

	  if (!VideoManager.CanShowVideo())
    {
      DataModel.RaceManager.StartRace();
      Loading.LoadScene(scene);
      return;

    }else{
    	ObreDor.Windows.Show(ObreDor.WindowType.BoosterWindows);
    }
	  

	}
}
