using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scroll view source for all cross offers. Each call to ObjectAtIndex creates a new view instance.
/// </summary>
public class CrossOfferDelegate : ScrollViewDelegate
{
    public CrossOfferView prefab;

    private bool initialized = false;

    private List<CrossOffer> list;

	void Init ()
    {
        if (initialized)
            return;

        // The list is read once, on the first Count. ObjectAtIndex uses it without calling Init,
        // so Count must be read first.
        list = CrossOfferManager.Offers;

        initialized = true;
	}

    public override int Count
    {
        get { Init(); return list.Count; }
    }

    public override GameObject ObjectAtIndex(int index)
    {
        CrossOfferView offer = Instantiate(prefab) as CrossOfferView;
        offer.Init(list[index]);
        return offer.gameObject;
    }
}
