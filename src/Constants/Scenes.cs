/*
 * Holds the names of the game's scenes and two checks against the name of the currently loaded
 * level.
 */
using System;
using UnityEngine;

namespace Constants
{
	public static class Scenes
	{
		#region Scene names

		public const string LOADING = "Loading";
		public const string CAR_SHOP = "carShop";
		public const string MENU = "StartMenu";
		public const string MAP_MENU = "MapMenu";
		public const string CITY_DAY = "City_DAY";

		#endregion

		public static bool IsInCarShop()
		{
			return Application.loadedLevelName == CAR_SHOP;
		}

		/// <summary>
		/// The test lowercases the name and looks for a substring, so a level named City_NIGHT
		/// counts as a night scene.
		/// </summary>
		public static bool IsNightScene()
		{
			return Application.loadedLevelName.ToLower().Contains("_night");
		}
	}
}
