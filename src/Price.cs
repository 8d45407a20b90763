/*
 * A gold price for an item. Buy checks the canBuyForGold flag and then the balance before
 * deducting the gold. BuyWithWindow runs Buy and shows a window for each kind of failure.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using ObreDor;
using UnityEngine;

[Serializable]
public class Price : SerializableClass
{
    public bool canBuyForGold;
    public int gold;

    public Price()
    {
    }

    public PurchaseResult Buy()
    {
        PlayerInfo playerInfo = DataModel.PlayerInfo;
        // The flag is checked before the balance, so an item that is not sold for gold returns
        // WrongType whatever the balance.
        if (!canBuyForGold)
        {
            return PurchaseResult.WrongType;
        }

        if (!playerInfo.IsEnoughGold(gold))
        {
            return PurchaseResult.NotEnoughGold;
        }

        playerInfo.Gold -= gold;
        return PurchaseResult.Success;
    }

    public PurchaseResult BuyWithWindow()
    {
        PurchaseResult purchaseResult = Buy();
        if (purchaseResult == PurchaseResult.NotEnoughGold)
        {
            Windows.Show(WindowType.NotEnoughMoney);
        }

        if (purchaseResult == PurchaseResult.WrongType)
        {
            Windows.Show(WindowType.OkWindow);
        }

        return purchaseResult;
    }

    public bool CanBuy()
    {
        // CanBuy does not check canBuyForGold and returns false for a price of zero or less. For
        // example, a price of 50 with 40 gold gives false.
        return gold > 0 && DataModel.PlayerInfo.Gold >= gold;
    }
}
