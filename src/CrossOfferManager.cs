/*
 * Keeps a list of cross-promotion offers as raw JSON in PlayerPrefs and turns it into CrossOffer
 * objects whenever it is read. Init starts a download for the current platform; when the download
 * succeeds, the response text overwrites the stored string. Until then, the stored text (or the
 * built-in default for the platform) is what Offers parses. Nothing is kept in memory, so every
 * read of Offers or Offer deserializes the whole string again and sees the latest stored download.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

public class CrossOfferManager
{
	public const string OFFERS_SERVER = "http://srv.elrilin.example/gamelinks/";
	/// <summary>
	/// PlayerPrefs key for the last successfully downloaded response, stored exactly as received.
	/// </summary>
	private const string PREFS_KEY = "cross_offers";
	/// <summary>
	/// Built-in JSON array used only while no download has been stored under PREFS_KEY.
	/// </summary>
	private const string DEFAULT_ANDROID = "[{\"name\": \"Drive Motors 2\", \"image\": \"http://habrastorage.org/files/474/ab7/436/474ab7436e81446dbb4274ce31e99bee.png\", \"bundle\": \"market://details?id=com.obredor.drivemotors2\", \"description_zn\": \"Drive Motors 2 是无尽的街机赛车流派的一个里程碑。通过公路交通驾驶您的爱车，赚取现金，升级你的车，买新的。尽量以最快的车手，在全球排行榜中的一个。无尽的赛车现在是重新定义！\", \"platform\": \"Android\", \"description_pt\": \"Corrida sem fim é agora redefinida!\", \"description_ru\": \"Гонки отныне - станут сосвем другими! Попробуйте игру и вы никогда не будете играть в другие!\", \"description\": \"Endless racing is now redefined! Try this and you will never play anything else!\r\n\"}, {\"name\": \"Airborne Driver 2\", \"image\": \"http://habrastorage.org/files/ca0/c2c/0b5/ca0c2c0b58e84bfa8c1fdf2fa2178ae6.png\", \"bundle\": \"market://details?id=com.obredor.airbornedriver2\", \"description_zn\": \"Airborne Driver 2 是无尽的街机赛车流派的一个里程碑。通过公路交通驾驶您的爱车，赚取现金，升级你的车，买新的。尽量以最快的车手，在全球排行榜中的一个。无尽的赛车现在是重新定义！\", \"platform\": \"Android\", \"description_pt\": \"Tente ser um dos pilotos mais rápidos nas classificações globais!\", \"description_ru\": \"Рискни стать самым быстрым и успешным гонщиком в глобальных топах игроков!\", \"description\": \"Try to be one of the fastest drivers in the global leaderboards!\"}, {\"name\": \"Traffic Nations 2\", \"image\": \"http://habrastorage.org/files/d8a/796/7f6/d8a7967f695a4c6c84c5830f9460767f.png\", \"bundle\": \"market://details?id=com.obredor.trafficnations2\", \"description_zn\": \"Drive Motors 2 是无尽的街机赛车流派的一个里程碑。通过公路交通驾驶您的爱车，赚取现金，升级你的车，买新的。尽量以最快的车手，在全球排行榜中的一个。无尽的赛车现在是重新定义！\", \"platform\": \"Android\", \"description_pt\": \"Drive Motors 2 é um marco no gênero de corridas arcade infinitas.\r\nConduzir o seu carro através de tráfego da estrada, ganhar dinheiro, atualizar o seu carro!\", \"description_ru\": \"Drive Motors 2 - это новая эпоха в жанре аркадных гонок! Гоните на своем авто через города и по загородным шоссе, зарабатывайте деньги и покачивайте свою тачку! \", \"description\": \"Drive Motors 2 is a milestone in the genre of endless arcade racing. Drive your car through highway traffic, earn cash, upgrade your car and buy new ones!\"}]";
	private const string DEFAULT_IOS = "[{\"name\": \"Traffic Nations 2\", \"image\": \"http://habrastorage.org/files/d8a/796/7f6/d8a7967f695a4c6c84c5830f9460767f.png\", \"bundle\": \"http://itunes.apple.com/app/id959629065\", \"description_zn\": \"Traffic Nations 2 是无尽的街机赛车流派的一个里程碑。通过公路交通驾驶您的爱车，赚取现金，升级你的车，买新的。尽量以最快的车手，在全球排行榜中的一个。无尽的赛车现在是重新定义！\", \"platform\": \"iPhonePlayer\", \"description_pt\": \"Traffic Nations 2 é um marco no gênero de corridas arcade infinitas.\nConduzir o seu carro através de tráfego da estrada, ganhar dinheiro, atualizar o seu carro!\", \"description_ru\": \"Traffic Nations 2 - это новая эпоха в жанре аркадных гонок! Гоните на своем авто через города и по загородным шоссе, зарабатывайте деньги и покачивайте свою тачку! \", \"description\": \"Traffic Nations 2 is a milestone in the genre of endless arcade racing. Drive your car through highway traffic, earn cash, upgrade your car and buy new ones!\"}, {\"name\": \"Airborne Driver 2\", \"image\": \"http://habrastorage.org/files/ca0/c2c/0b5/ca0c2c0b58e84bfa8c1fdf2fa2178ae6.png\", \"bundle\": \"http://itunes.apple.com/app/id959630863\", \"description_zn\": \"Airborne Driver 2 是无尽的街机赛车流派的一个里程碑。通过公路交通驾驶您的爱车，赚取现金，升级你的车，买新的。尽量以最快的车手，在全球排行榜中的一个。无尽的赛车现在是重新定义！\", \"platform\": \"iPhonePlayer\", \"description_pt\": \"Tente ser um dos pilotos mais rápidos nas classificações globais!\", \"description_ru\": \"Рискни стать самым быстрым и успешным гонщиком в глобальных топах игроков!\", \"description\": \"Try to be one of the fastest drivers in the global leaderboards!\"}, {\"name\": \"Drive Motors 2\", \"image\": \"http://habrastorage.org/files/474/ab7/436/474ab7436e81446dbb4274ce31e99bee.png\", \"bundle\": \"http://itunes.apple.com/app/id959631007\", \"description_zn\": \"Drive Motors 2 是无尽的街机赛车流派的一个里程碑。通过公路交通驾驶您的爱车，赚取现金，升级你的车，买新的。尽量以最快的车手，在全球排行榜中的一个。无尽的赛车现在是重新定义！\", \"platform\": \"iPhonePlayer\", \"description_pt\": \"Corrida sem fim é agora redefinida!\", \"description_ru\": \"Гонки отныне станут сосвем другими! Попробуйте игру и вы никогда не будете играть в другие!\", \"description\": \"Endless racing is now redefined! Try this and you will never play anything else!\n\"}]";

	public static void Init()
	{
		// The platform value is appended to the query as text, so the server can return that
		// platform's list.
		string url = CrossOfferManager.OFFERS_SERVER + "?platform=" + UnityExtensions.platform;
		// The download is asynchronous and Init returns at once, so reads made before it completes
		// still see the earlier stored text or the default.
		Loom.Download(url, null, delegate(Result<string> result)
		{
			// On a failed download the earlier stored text is left in place.
			if (result.HasError)
			{
				return;
			}
			// The body is stored without parsing; if it is not a JSON array, Offers returns an
			// empty list until a later download replaces it.
			PlayerPrefs.SetString(CrossOfferManager.PREFS_KEY, result.value);
		});
	}

	public static CrossOffer Offer
	{
		get
		{
			List<CrossOffer> offers = CrossOfferManager.Offers;
			// Returns null when no offer is left after filtering, so callers must check for null.
			if (offers.Count == 0)
			{
				return null;
			}
			// The upper bound is exclusive: with 3 offers, the index is 0, 1 or 2.
			int index = UnityEngine.Random.Range(0, offers.Count);
			return offers[index];
		}
	}

	public static List<CrossOffer> Offers
	{
		get
		{
			// The default is used only when the key has never been set, not when the stored text
			// fails to parse.
			string stored = PlayerPrefs.GetString(CrossOfferManager.PREFS_KEY, CrossOfferManager.DefaultText);
			List<object> entries = Json.Deserialize(stored) as List<object>;
			List<CrossOffer> offers = new List<CrossOffer>();
			if (entries == null)
			{
				return offers;
			}
			foreach (object entry in entries)
			{
				// Each array element must be a JSON object, or this cast throws.
				Dictionary<string, object> json = (Dictionary<string, object>)entry;
				CrossOffer crossOffer = new CrossOffer(json);
				// Leaves out the offer whose name matches the running configuration's name, so the
				// current game does not promote itself.
				if (crossOffer.name != Configurator.Instance.CurrentConfiguration.name)
				{
					offers.Add(crossOffer);
				}
			}
			return offers;
		}
	}

	private static string DefaultText
	{
		get
		{
			// Any platform other than iPhonePlayer falls back to the Android list.
			if (UnityExtensions.platform == RuntimePlatform.Android)
			{
				return CrossOfferManager.DEFAULT_ANDROID;
			}
			if (UnityExtensions.platform == RuntimePlatform.IPhonePlayer)
			{
				return CrossOfferManager.DEFAULT_IOS;
			}
			return CrossOfferManager.DEFAULT_ANDROID;
		}
	}
}
