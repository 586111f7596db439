/*
 * Reports buy-button clicks, completed purchases and failed purchases to MyGA and as Facebook app
 * events, labelled with the product id of the IAPButton on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Facebook.Unity;

[RequireComponent(typeof(Button), typeof(IAPButton))]
public class IAPProductReportor : MonoBehaviour {

	IAPButton iapButton;
	// Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener(OnClicked);
		iapButton = GetComponent<IAPButton>();
		// Both purchase listeners read the iapButton field assigned just above.
		iapButton.onPurchaseFailed.AddListener(HandlePurchaseFailed);
		iapButton.onPurchaseComplete.AddListener(HandlePurchaseCompleted);
	}

	void HandlePurchaseCompleted (Product prod)
	{
		MyGA.ReportPurchaseCompleted (iapButton.productId);
        FB.LogAppEvent("Purchase Completed: " + iapButton.productId);
    }

	void HandlePurchaseFailed (Product prod, PurchaseFailureReason reason)
	{
		// MyGA receives the product and failure reason, while the Facebook event carries only the
		// product id.
		MyGA.ReportPurchaseFailed (prod, reason);
        FB.LogAppEvent("Purchase Failed: " + iapButton.productId);
    }

    void OnClicked() {
		MyGA.ReportPurchaseClicked (iapButton.productId);
        FB.LogAppEvent("Clicked On Buy Item: " + iapButton.productId);
    }
}
