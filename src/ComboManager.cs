using UnityEngine;

/// <summary>
/// Sits on the player car's trigger: every mob car leaving it is a near miss that raises the combo.
/// </summary>
public class ComboManager : MonoBehaviour
{
	private static ComboManager instance;

	public int comboLevel;

	private int mobLayer;

	public static ComboManager getInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<ComboManager>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
		mobLayer = LayerMask.NameToLayer("MobLayer");
	}

	void OnTriggerExit(Collider other)
	{
		Race race = DataModel.RaceManager.CurrentRace;
		if (other.gameObject.layer != mobLayer || race == null || race.Status != RaceState.Playing)
		{
			return;
		}
		comboLevel++;
		race.RegisterNearMiss(comboLevel);
	}

	public void breakNearMissCombo()
	{
		comboLevel = 0;
	}
}
