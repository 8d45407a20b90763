/*
 * Feeds CrossOfferManager.Offers to a scroll view and makes one CrossOfferView from the prefab for
 * each requested index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossOfferDelegate : ScrollViewDelegate
{
    public CrossOfferView prefab;

    private bool initialized = false;

    private List<CrossOffer> offers;

	/// <summary>
	/// The offers are fetched once, on the first read of Count. ObjectAtIndex does not call Init,
	/// so it depends on Count having been read first.
	/// </summary>
	void Init ()
    {
        if (initialized)
            return;

        offers = CrossOfferManager.Offers;

        initialized = true;
	}

    public override int Count
    {
        get { Init(); return offers.Count; }
    }

    public override GameObject ObjectAtIndex(int index)
    {
        CrossOfferView offerView = Instantiate(prefab) as CrossOfferView;
        offerView.Init(offers[index]);
        return offerView.gameObject;
    }
}
