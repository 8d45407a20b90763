/*
 * Builds Resources paths of the form "Garage/<directory>/<id>" and loads typed assets from them.
 * The directory is either a BuyableItemType name or, in the one-argument Load, the first enum name
 * that prefixes the id. Car variants reuse the Car path with a suffix. Unload releases
 * unreferenced assets and then forces a garbage collection.
 */
using System;
using System.Linq;
using UnityEngine;

public class AssetsLoader
{
	public static void Unload()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public static UpgradeBuyableItemView LoadUpgrade(string id)
	{
		string path = GetFileName(id, BuyableItemType.Upgrade.ToString());
		return LoadResource<UpgradeBuyableItemView>(path);
	}

	public static BuyableItemView Load(string id)
	{
		return Load(id, GetItemDirectory(id));
	}

	public static BuyableItemView Load(string id, BuyableItemType type)
	{
		return Load(id, type.ToString());
	}

	public static BuyableItemView Load(string id, string directory)
	{
		string path = GetFileName(id, directory);
		return LoadResource<BuyableItemView>(path);
	}

	public static CarBuyableItemView LoadCar(string id)
	{
		string path = GetFileName(id, BuyableItemType.Car.ToString());
		return LoadResource<CarBuyableItemView>(path);
	}

	public static GameObject LoadCarLod(string id)
	{
		// The LOD asset lives next to the car asset, e.g. id "Car1" loads "Garage/Car/Car1_LOD".
		string path = GetFileName(id, BuyableItemType.Car.ToString()) + "_LOD";
		return LoadResource<GameObject>(path);
	}

	public static CarResources LoadGarageCar(string id)
	{
		string path = GetFileName(id, BuyableItemType.Car.ToString()) + "_Garage";
		return LoadResource<CarResources>(path);
	}

	public static T LoadResource<T>(string fileName) where T : UnityEngine.Object
	{
		return Resources.Load<T>(fileName);
	}

	public static string GetFileName(string id, string directory)
	{
		return "Garage/" + directory + "/" + id;
	}

	public static string GetItemDirectory(string id)
	{
        string[] names = Enum.GetNames(typeof(BuyableItemType));
        // Enum names are tried in declaration order and the first prefix of the id wins. If none
        // matches, null comes back, and concatenating null in GetFileName gives "Garage//" + id.
        return names.FirstOrDefault(id.StartsWith);
	}
}
