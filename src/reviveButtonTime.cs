/*
 * Runs the revive offer's countdown slider and handles the revive tap. The object disables itself
 * in Start and counts down each time it is enabled; enabling it with no current race turns it off
 * again. A tap revives through GamePlayManager. For the ads reason it shows a video first and
 * pauses the countdown through the shared static tapped flag.
 */
using UnityEngine;

public class reviveButtonTime : MonoBehaviour {

	private float previousRealtime;
	public ReviveReason reason;
	public UISlider slider;
	private bool started;
	public TBFingerDown tbTap;
	public float time = 30f;

	public static bool tapped = false;

	private void Start()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		started = true;
		previousRealtime = Time.realtimeSinceStartup;
		slider.value = 1f;

		if(tbTap != null)
		{
			tbTap.OnFingerDown += OnTap;
		}

		Race race = DataModel.RaceManager.CurrentRace;
		if (race == null) 
		{
			this.gameObject.SetActive (false);
		}

	}

	void OnDisable()
	{
		started = false;

		if(tbTap != null)
		{
			tbTap.OnFingerDown -= OnTap;
		}
	}

	void OnTap(TBFingerDown sender)
	{

	
		if (reason == ReviveReason.Ads)
		{
			if (Application.isEditor)
			{
				ReviveForReason();
			}
			else
			{
				started = false;
				tapped = true;
				VideoManager.ShowVideo(result =>
				{
					if (result == UnityEngine.Advertisements.ShowResult.Finished)
					{
						ReviveForReason();
					}
					else if (result == UnityEngine.Advertisements.ShowResult.Failed || result == UnityEngine.Advertisements.ShowResult.Skipped)
					{
						started = true;
						tapped = false;
					}
				});
			}
		}
		else
		{
			ReviveStatus status = GamePlayManager.instance.ReviveCar(reason);
			if(status == ReviveStatus.NoGold)
			{
				ObreDor.Windows.Show(ObreDor.WindowType.NotEnoughMoney);
			}
		}
	}

	void ReviveForReason()
	{
		GamePlayManager.instance.ReviveCar(reason);
		tapped = false;
	}

	public void OnClick()
	{
		OnTap(null);
	}

	void Update()
	{
		if (started && !tapped)
		{
			float current = Time.realtimeSinceStartup;
			float delta = current - previousRealtime;
			
			// The countdown uses real time, so it keeps running while the game is paused. With
			// time 30, the slider drops by 1/30 each second and empties in 30 seconds.
			slider.value -= 1f / time * delta;
			
			previousRealtime = current;
			
			if (slider.value <= 0)
			{
				
				ReviveManager.Instance.HideAndShowFinishWindow();
			}
		}
	}
}
