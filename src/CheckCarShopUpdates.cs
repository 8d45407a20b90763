/*
 * On Start, Init hides the icon, because hasNewItems stays false.
 */
using UnityEngine;

public class CheckCarShopUpdates : MonoBehaviour
{
    public GameObject icon;
    public BuyableItemType itemType;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        bool hasNewItems = false;

        icon.SetActive(hasNewItems);
    }
}
