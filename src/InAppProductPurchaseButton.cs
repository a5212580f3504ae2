/*
 * Button that shows a price and, when clicked, asks the UIManager singleton to purchase its
 * configured product.
 */
using UnityEngine;

public class InAppProductPurchaseButton : MonoBehaviour
{
	public InAppPurchaseManager.InAppProducts inAppProduct;
	
	public tk2dTextMesh priceText;
	
	public tk2dUIItem uiItem;
	
	public void InitButton() {
		// Each call adds one more click handler.
		uiItem.OnClick += OnClickButton;
	}
	
	public void SetPrice(string price) {
		if (price != string.Empty)
			priceText.text = price;
	}
	
	void OnClickButton() {
		Singleton<UIManager>.Instance.PurchaseProduct(inAppProduct);
	}
}
