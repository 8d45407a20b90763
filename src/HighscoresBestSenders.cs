using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads the race manager's best stats on start and saves them locally only when something was
/// sent.
/// </summary>
public class HighScoresBestSenders : MonoBehaviour {

	void Start () {
        bool saved = false;
         
        List<BestStats> bestStats = DataModel.RaceManager.bestStats;

        string playerName = DataModel.PersonalizationManager.UserInformation;

        for (int i = 0; i < bestStats.Count; ++i)
        {
            BestStats item = bestStats[i];
            // Entries already marked as saved are skipped.
            if (item.saved) continue;
        }

		// in case we sent high scores, store the high scores to disk so we
		// don't send the same scores more than once.
		if (saved) {
			// Saved is never set to true in this method, so this save does not run as written.
			DataModel.RaceManager.SaveLocal();
		}
	}

}
