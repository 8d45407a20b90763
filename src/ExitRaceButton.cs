/*
 * On click, aborts the current race through RaceManager.ExitRace, which throws when no race
 * exists.
 */
using UnityEngine;

public class ExitRaceButton : MonoBehaviour {
  void OnClick()
  {
    DataModel.RaceManager.ExitRace();
  }
}
