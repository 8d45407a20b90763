/*
 * On Start, shows the single offer from CrossOfferManager.Offer in the assigned view.
 */
using UnityEngine;

public class CrossOfferOneInitializer : MonoBehaviour
{
    public CrossOfferView offerView;

	// Use this for initialization
	void Start () 
    {
        CrossOffer offer = CrossOfferManager.Offer;
        offerView.Init(offer);
	}
}
