/*
 * Runs in-app purchases through Unibiller and turns purchased gold into player Gold. Purchase
 * looks up an item and starts the purchase while a loading view shows. Unibiller's callbacks are
 * hooked in Start before Initialise and unhooked in OnDestroy; they close the view or show a
 * dialog. On Android devices a completed or restored purchase is first checked against its receipt
 * signature. Then the whole gold balance held by Unibiller is debited and added to
 * DataModel.PlayerInfo.Gold.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using Facebook.MiniJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using Holoville.HOTween;
using System.Collections.Generic;

public class MoneyManager : MonoBehaviour {

    public static MoneyManager Instance { get; private set; }

    PurchasableItem lastItem;

    public void RestorePurchases() {
        Unibiller.restoreTransactions();
    }

    public void Purchase(string item) {
        GUIWaiter.Instance.ShowLoading();
        // If Unibiller is not initialised or the item is unknown, the dialog is shown and no
        // purchase begins.
        if(!Unibiller.Initialised) {
            GUIWaiter.Instance.ShowDialog();
            return;
        }
        lastItem = Unibiller.GetPurchasableItemById(item);
        if(lastItem == null) {
            GUIWaiter.Instance.ShowDialog();
            return;
        }
        Unibiller.initiatePurchase(lastItem, string.Empty);
    }

    protected void Awake() {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start() {
        // Handlers are attached before Initialise, so callbacks raised during setup reach them.
        Unibiller.onTransactionsRestored += OnTransactionsRestored;
        Unibiller.onPurchaseCancelled += OnCancelled;
        Unibiller.onPurchaseFailed += OnFailed;
        Unibiller.onPurchaseComplete += OnPurchased;

        Unibiller.Initialise();
    }

    void OnDestroy() {
        Unibiller.onTransactionsRestored -= OnTransactionsRestored;
        Unibiller.onPurchaseCancelled -= OnCancelled;
        Unibiller.onPurchaseFailed -= OnFailed;
        Unibiller.onPurchaseComplete -= OnPurchased;
    }

    void OnTransactionsRestored(bool success) {
        if(!success) {
            GUIWaiter.Instance.ShowDialog();
            return;
        }
        PurchasableItem[] items = Unibiller.AllPurchasableItems;
        foreach(PurchasableItem item in items) {
            Debug.Log(Unibiller.GetPurchaseCount(item));
            // Each item bought at least once is replayed through OnPurchased, which credits the
            // current gold balance.
            if(Unibiller.GetPurchaseCount(item) > 0) {
                OnPurchased(item);
            }
        }
    }

    void OnPurchased(PurchasableItem item)
    {
        GUIWaiter.Instance.CloseLoading();
        bool isOk = true;
        // Receipt signatures are checked only on an Android device, not in the editor.
        if(UnityExtensions.platform == RuntimePlatform.Android && !Application.isEditor) {
            isOk = isOk & CheckPurchase(item);
        }
        if(isOk) {
            AddSum();
        }
    }

    private void AddSum() {
        MasterAudio.PlaySoundAndForget("gain_money");
        DataModel.PlayerInfo.PaidOnce = true;
        // The full balance is debited before crediting, so the same gold is not added twice; if
        // the debit fails, nothing is added. A balance of 500 debits 500 and adds 500 to Gold.
        decimal balance = Unibiller.GetCurrencyBalance("gold");
        if(Unibiller.DebitBalance("gold", balance)) {
            int newGold = Convert.ToInt32(balance);
            DataModel.PlayerInfo.Gold += newGold;
        }
    }

    void OnCancelled(PurchasableItem item) {
        GUIWaiter.Instance.CloseLoading();
    }

    void OnFailed(PurchasableItem item) {
        GUIWaiter.Instance.ShowDialog();
    }

    private bool CheckPurchase(PurchasableItem item) {
        var purch = item.receipt;
        // The receipt is un-escaped and string-quoted objects are unwrapped; then the signed data
        // is cut from the first object that follows a colon. For
        // {"json":{"a":"b"},"signature":"s"} the start is index 8 and the end 17, giving
        // {"a":"b"}.
        purch = purch.Replace("\\", string.Empty);
        purch = purch.Replace("\"{\"", "{\"");
        purch = purch.Replace("\"}\"", "\"}");
        int startPurch = purch.IndexOf(":{\"") + 1;
        int endPurch = purch.IndexOf("\"},") + 2;
        int length = endPurch - startPurch;
        string inappPurchaseData = purch.Substring(startPurch, length);
        var parsed = Json.Deserialize(purch) as Dictionary<string, object>;

        // The signature is read from the parsed whole receipt and checked against the cut-out
        // data.
        var signed = parsed["signature"].ToString();
        
        var signedJson = inappPurchaseData;
        return InAppChecker.IsValid(signedJson, signed);
    }
}
