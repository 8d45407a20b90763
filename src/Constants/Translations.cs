/*
 * Holds localization keys for stats, shop buttons and prices, plus a mapping from a buyable item
 * type to its shop button key.
 */
using System;

namespace Constants
{

	#region Translations

	public static class Translations
	{
		public const string SCORE = "ScoreStatKey";
		public const string DISTANCE = "DistanceStatKey";
		public const string DISTANCE_OVER_N = "TimeSpeedStatKey";
		public const string COINS = "GoldStatKey";
		public const string NEAR_MISS = "NearmissStatKey";
		public const string CAR_BONUS = "PrestigeStatKey";
		public const string ONCOMING_LINE = "OncomingLaneStatKey";
		public const string COMBO_KEY = "COMBOKey";
		
		public const string DISK = "DisksButtonKey";
		public const string VYNIL = "VinylButtonKey";
		public const string CAR = "CarButtonKey";
		public const string COLOR = "PaintButtonKey";
		public const string UPGRADE = "UpgradeButtonKey";

		public const string EXTRA_POINTS = "ExtraPointsKey";
		public const string EXTRA_GOLD = "ExtraGoldKey";
		public const string TRASSA_COST = "TrassaKey";
		public const string BOOSTER_COST = "7$";


		/// <summary>
		/// Covers five item types. Any other enum value reaches the default branch and throws, so a
		/// new BuyableItemType needs a case here before shop code passes it in. For example, Color
		/// gives PaintButtonKey and Vynil gives VinylButtonKey.
		/// </summary>
		public static string KeyForItemType(BuyableItemType item)
        {
			switch (item)
			{
				case BuyableItemType.Car:
					return CAR;

				case BuyableItemType.Color:
					return COLOR;

				case BuyableItemType.Disk:
					return DISK;

				case BuyableItemType.Upgrade:
					return UPGRADE;

				case BuyableItemType.Vynil:
					return VYNIL;

				default:
					throw new Exception("Unknown type");
			}
		}
	}

	#endregion

}
