/*
 * Store panel holding purchase buttons: Init wires each button's click handler, and every ShowView
 * refills their prices from the InAppPurchaseManager singleton before animating in.
 */
using UnityEngine;

public class InGameStoreView : BaseView
{
	public AnimationHelper animationHelper;
	
	public InAppProductPurchaseButton[] inAppProductPurchaseButtons;
	
	
	public override void Start() {
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update() {
		base.Update ();
	}
	
	public void Init() {
		foreach (InAppProductPurchaseButton button in inAppProductPurchaseButtons)
			button.InitButton();
	}
	
	public override void ShowView(float delayTime = 0) {
		SetPrices();
		
		animationHelper.Animate(true);
	}
	
	public override void HideView(float delayTime = 0) {
		animationHelper.Animate(false);
	}
	
	void SetPrices() {
		foreach (InAppProductPurchaseButton button in inAppProductPurchaseButtons)
			button.SetPrice( Singleton<InAppPurchaseManager>.Instance.GetProductPrice(button.inAppProduct) );
	}
}
