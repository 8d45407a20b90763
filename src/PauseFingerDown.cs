/*
 * A touch on the pause button toggles pause while a race is running or paused. It applies the new
 * state through Unpause.PauseGame and plays the optional effect.
 */
using UnityEngine;

public class PauseFingerDown : MonoBehaviour 
{
	public TBFingerDown tb_down;
	public ParticleSystem Vfx;

	public void OnEnable()
	{
		if (tb_down != null)
		{
			tb_down.OnFingerDown += OnFingerDown;
		}
	}
	
	public void OnDisable()
	{
		if (tb_down != null)
		{
			tb_down.OnFingerDown -= OnFingerDown;
		}
	}
	
	public void OnFingerDown(TBFingerDown down)
	{
        Race currentRace = DataModel.RaceManager.CurrentRace;
        // Touches during any other race state are ignored.
        if (currentRace.Status != RaceState.Running && currentRace.Status != RaceState.Paused)
            return;

 		bool isPaused = PauseManager.togglePause();
		Unpause.PauseGame(isPaused, false);

        if (Vfx != null)
        {
            Vfx.Play();
        }
	}
}
