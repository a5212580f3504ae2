// Stand-in for the in-app purchase store: no store is reached, prices are empty and purchases fail; nothing leaves the machine.
using UnityEngine;
using System;
using System.Collections;

public class InAppPurchaseManager : Singleton<InAppPurchaseManager>
{
    public enum InAppProducts
    {
        None,
        Stars10,
        Stars20,
        Stars40,
        Stars100,
        UpgradeAllWeapons,
        UnlockAllLevels,
        UnlockEverything,
        Money300,
        Money600,
        Money1000
    }

    public enum InAppProductsTypes
    {
        Consumable,
        NonConsumable
    }

    public static event Action<InAppProducts, InAppProductsTypes> onInAppPurchaseSuccess;
    public static event Action<string> onInAppPurchaseFail;

    /// <summary>
    /// Test switch only: false unless a test sets it; then a purchase succeeds. Nothing else sets it.
    /// </summary>
    public static bool payForTests = false;

    public bool IsConnectedToStore
    {
        get { return false; }
    }

    public void Reconnect()
    {
        // There is no store to reach: the stand-in stays offline.
    }

    public string GetProductPrice(InAppProducts product)
    {
        return string.Empty;
    }

    /// <summary>
    /// The answer comes on the next frame, as a store's would, after the caller has shown its
    /// loading popup.
    /// </summary>
    public void PurchaseProduct(InAppProducts product)
    {
        StartCoroutine(AnswerPurchase(product, payForTests));
    }

    IEnumerator AnswerPurchase(InAppProducts product, bool paid)
    {
        yield return null;
        if (paid)
        {
            if (onInAppPurchaseSuccess != null)
            {
                onInAppPurchaseSuccess(product, ProductType(product));
            }
        }
        else if (onInAppPurchaseFail != null)
        {
            onInAppPurchaseFail("Store not available");
        }
    }

    static InAppProductsTypes ProductType(InAppProducts product)
    {
        switch (product)
        {
            case InAppProducts.UpgradeAllWeapons:
            case InAppProducts.UnlockAllLevels:
            case InAppProducts.UnlockEverything:
                return InAppProductsTypes.NonConsumable;
            default:
                return InAppProductsTypes.Consumable;
        }
    }
}
