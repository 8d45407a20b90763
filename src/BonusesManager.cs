/*
 * Empty component whose only member is an explicit parameterless constructor.
 */
using UnityEngine;

public class BonusesManager : MonoBehaviour {


	public BonusesManager() {
	}
}
