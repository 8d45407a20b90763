/*
 * Holds game-wide default values: the starting bank and prices, money and score rates for bonuses,
 * gameplay factors, settings and camera offsets. Most are compile-time constants. RECORDREPLAY,
 * HDAndroid, controllType and GameCameraSettings are static fields instead, so code can change
 * them at run time and every reader sees the new value.
 */
using UnityEngine;

namespace Constants
{
	public static class Default
	{
		#region Defaults for bank

		public const int ADD_GOLD = 1500;
	
		public const int GOLD = 500;

		public const int CASH = 0;
		
		public const int REVIVE_COUNT = 3;

		public const string PLAYER_NAME = "Player";
		
		public const int SHOW_ADS_COUNT = 5;

		public const int BOOSTER_COST = 4000;

		public const int VIP_EXTRA_MONEY = 40000;

		public const int CHEATER_MAX_MONEY = 10000000;

		#endregion

		#region Bonuses

		// MONEY // MONEY //// MONEY /////

		public const int COMBO_MULTIPLIER_MONEY = 2;

		public const int NEAR_MISS_MONEY = 5;

		public const int DISTANCE_MULTIPLIER_MONEY = 10;

		public const int TIME_OVER_N_MULTIPLIER_MONEY = 15;

		public const int TIME_ON_LANE_MULTIPLIER_MONEY = 25;


		// SCORE // SCORE //// SCORE /////

		public const int DISTANCE_SCORE_MULTIPLIER = 15;

		public const int TIME_OVER_N_SCORE_MULTIPLIER = 25;

		public const int TIME_ON_LANE_SCORE_MULTIPLIER = 15;

		public const int NEAR_MISS_SCORE_MULTIPLIER = 5;



		/// <summary>
		/// The float factors below stand apart from the money and score tables. Const values are
		/// inlined into callers at compile time, so changing one needs a rebuild of every assembly
		/// that uses it.
		/// </summary>
		public const float FUEL_USAGE_FACTOR = 1f;

		public const float DISTANCE_MULTIPLIER = 0.1f;

		public const float TIME_OVER_N_MULTIPLIER = 0.1f;

		public const float NEARMISS_DISTANCE = 1f;

		public const float SPEED_OVER_N = 1.1f;

		#endregion


		#region Default Settings

		public const int REVIVE_COST = 500;
		
		public static bool RECORDREPLAY;

		public const int MIN_RATE_COST = 25000;

		public static bool HDAndroid;

		public static ControllType controllType = ControllType.WHEEL;
		public static CameraType GameCameraSettings = CameraType.NEAR;

		#endregion

		#region Cameras

		public const float cameraFarDistance = 11.3f;
		public const float cameraFarHeight = 5.55f;
		public const float cameraNearDistance = 11.3f;
		public const float cameraNearHeight = 5.55f;
		
		#endregion
	}
}
