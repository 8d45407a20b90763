/*
 * Fills a UI entry for one offer: it sets the name and description at once, then sets the icon
 * when the image download finishes.
 */
using UnityEngine;

public class CrossOfferView : MonoBehaviour
{
	public UILabel caption;
	public UILabel description;
	public UITexture icon;
	private CrossOffer crossOffer;

	public void Init(CrossOffer offer)
	{
		this.crossOffer = offer;
		this.caption.text = offer.name;
		this.description.text = offer.Description;
		// On an error, or when no texture is returned, the icon keeps whatever it showed before.
		Loom.Download(offer.image, delegate(WWW result)
		{
			if (!string.IsNullOrEmpty(result.error))
			{
				UnityEngine.Debug.Log(result.error);
				return;
			}
			Texture2D texture = result.texture;
			if (texture != null)
			{
				this.icon.mainTexture = texture;
				this.icon.MakePixelPerfect();
			}
		}, null);
	}

	/// <summary>
	/// Uses the offer stored by Init, so Init must run before this.
	/// </summary>
	public void OpenURL()
	{
		this.crossOffer.OpenLink();
	}
}
