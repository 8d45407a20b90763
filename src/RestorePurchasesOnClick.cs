/*
 * Asks the MoneyManager singleton to restore purchases when OnClick runs.
 */
using UnityEngine;

public class RestorePurchasesOnClick : MonoBehaviour {

	void OnClick ()
	{
		MoneyManager.Instance.RestorePurchases ();
	}

}
