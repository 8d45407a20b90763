/*
 * Owns the car shown in the garage. Start calls RevertBack, which shows the inventory's current
 * car with its garage resources. PreviewCar swaps the car view instance and parents a CarResources
 * instance under it. The three-argument overload also applies the car settings to those resources.
 */
using UnityEngine;

public class GarageCarController : MonoBehaviour
{
	public Transform carsRoot;
	public CarBuyableItemView currentCar;
	public CarResources CarResources { get; private set; }

	static GarageCarController instance;

	public static GarageCarController Instance
	{
		get
		{
			// The instance is found lazily on first access and cached afterwards.
			if (instance == null)
			{
				instance = FindObjectOfType<GarageCarController>();
			}
			return instance;
		}
	}

	void Start()
	{
		RevertBack();
	}

	public void RevertBack()
	{
		CarBuyableItem car = DataModel.Inventory.CurrentCar;
		string id = car.id;
		CarBuyableItemView carView = GarageManager.Instance.GetCar(id);
		CarResources carResources = AssetsLoader.LoadGarageCar(id);
		PreviewCar(carView, car, carResources);
	}

	public void PreviewCar(CarBuyableItemView prefab, CarResources resourcesPrefab)
	{
		// Previewing the car that is already shown does nothing, so it is not rebuilt.
		if (prefab == null || (currentCar != null && currentCar.BuyableItem.id == prefab.BuyableItem.id) )
			return;

		DestroyCurrentCar();

		currentCar = MonoBehaviourExt.Instantiate(prefab);
		currentCar.SetParent(carsRoot, MonoBehaviourExt.ParentType.NoRotation);
		// The resources are parented under the car, so destroying the car also removes them.
		CarResources = Instantiate(resourcesPrefab) as CarResources;
		CarResources.SetParent(currentCar.transform); 

	}

	public void PreviewCar(CarBuyableItemView prefab, CarBuyableItem carSetting, CarResources resourcesPrefab)
	{
		PreviewCar(prefab, resourcesPrefab);
		if (carSetting == null)
			return;

		// This runs even when PreviewCar returned early for the same id, so the settings still
		// reach the existing car.
		currentCar.CarBuyableItem = carSetting;
		carSetting.Preview(CarResources);
	}

	public void DestroyCurrentCar()
	{
		if (currentCar == null)
			return;

		Destroy(currentCar.gameObject);
		// Only the reference is cleared, because the resources object is a child of the destroyed
		// car.
		CarResources = null;
	}
}
