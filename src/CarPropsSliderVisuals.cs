/*
 * Shows the current car's bonus, fuel and health on three sliders and refreshes them when the
 * inventory's car changes.
 */
using UnityEngine;

public class CarPropsSliderVisuals : MonoBehaviour
{
    public UISlider slider1,slider2,slider3;

    void Start()
    {
        carChanged(DataModel.Inventory.CurrentCar);
    }

    void OnEnable()
    {
        DataModel.Inventory.CarChangedEvent += carChanged;
    }

    
    void OnDisable()
    {
        // Skips unsubscribing when DataModel is not initialized.
        if (!DataModel.IsInitialized)
            return;
        DataModel.Inventory.CarChangedEvent -= carChanged;
    }

    public void carChanged(CarBuyableItem car)
    {
        slider1.value = car.CarBonus - 1;
        // Fuel and health are scaled to 150 and 200, so fuel 75 shows as 0.5.
        slider2.value = car.Fuel / 150f;
        slider3.value = car.Health / 200f;
    }
}
