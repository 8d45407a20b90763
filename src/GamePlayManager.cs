using UnityEngine;

/// <summary>
/// Runs the race scene: feeds the current race from the player's car each frame, ends it on a crash
/// or an empty tank, and revives the car.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	public enum EnvironmentSitation
	{
		SUN,
		SUN_RAIN,
		NIGHT
	}

	public static GamePlayManager instance;

	public EnvironmentSitation environment;

	public GameObject[] playerLights;

	/// <summary>
	/// Speed given to a car set going again by ExtremeRevive.
	/// </summary>
	public float reviveSpeed = 15f;

	private Race race;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		race = DataModel.RaceManager.CurrentRace;
		if (race != null)
		{
			race.DistanceChangedEvent += OnDistanceChanged;
			race.PointsChangedEvent += OnPointsChanged;
		}
	}

	void OnDestroy()
	{
		if (race != null)
		{
			race.DistanceChangedEvent -= OnDistanceChanged;
			race.PointsChangedEvent -= OnPointsChanged;
		}
	}

	private void OnDistanceChanged(Race sender, float delta)
	{
		GameAnalyticsEvents.ReportDistance(delta);
	}

	private void OnPointsChanged(Race sender, float delta)
	{
		GameAnalyticsEvents.ReportScore(delta);
	}

	void Update()
	{
		PlayerControl player = PlayerControl.instance;
		if (race == null || race.Status != RaceState.Playing || player == null)
		{
			return;
		}

		float speed = player.rigidbodySpeed;
		race.AddDistance(speed * Time.deltaTime * Constants.Default.DISTANCE_MULTIPLIER);
		if (speed > Constants.Default.SPEED_OVER_N)
		{
			race.AddTimeOnSpeed(Time.deltaTime * Constants.Default.TIME_OVER_N_MULTIPLIER);
			race.Fuel -= Time.deltaTime * Constants.Default.FUEL_USAGE_FACTOR;
		}
		if (player.IsOnOpposingLane)
		{
			race.AddTimeOnLane(Time.deltaTime);
		}

		if (race.Fuel <= 0f)
		{
			GameOver();
		}
	}

	public void DecHealth(float damage)
	{
		if (race != null && race.Status == RaceState.Playing)
		{
			race.Health -= damage;
		}
	}

	public bool IsGameOver()
	{
		return race == null || race.Status == RaceState.Killed || race.IsFinished;
	}

	/// <summary>
	/// Kills the race and offers the revive, or the finish when no revive is left.
	/// </summary>
	public void GameOver()
	{
		if (IsGameOver())
		{
			return;
		}
		race.Kill();
		GameAnalyticsEvents.ReportCrash();
		ReviveManager.Instance.ShowRevive();
	}

	/// <summary>
	/// Sets a stuck car going again: back by distanceBack, onto its lane when toLane, repaired and
	/// refuelled when repair.
	/// </summary>
	public void ExtremeRevive(float distanceBack, bool repair, bool toLane)
	{
		PlayerControl player = PlayerControl.instance;
		if (IsGameOver() || player == null)
		{
			return;
		}
		Transform car = player.transform;
		Vector3 position = car.position - Vector3.forward * distanceBack;
		if (toLane)
		{
			position.x = Mathf.Max(position.x, player.oncomingLaneX);
			car.rotation = Quaternion.identity;
		}
		car.position = position;
		player.rigidbody.velocity = car.forward * reviveSpeed;
		player.rigidbody.angularVelocity = Vector3.zero;
		if (repair)
		{
			race.RepairCar();
			race.RefillFuel();
		}
	}

	public void DisablePlayerLights()
	{
		foreach (GameObject playerLight in playerLights)
		{
			playerLight.SetActive(false);
		}
	}

	public ReviveStatus ReviveCar(ReviveReason reason)
	{
		ReviveStatus status = race.Revive(reason);
		if (status == ReviveStatus.Success)
		{
			GameAnalyticsEvents.ReportRevive(reason);
			ReviveManager.Instance.HideRevive();
		}
		return status;
	}
}
