/*
 * Passes a product id as a string to AppStore.Purchase and sends the result to the client as
 * BuyProSuccess.
 */
using UnityEngine;

public class IAP : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
		UnityLoadStore();
	}
	
	public static void UnityLoadStore()
	{
	}
	
	public static void UnityPurchaseProUpgrade(int productId)
	{
		Client.GetClient().SendMessage("BuyProSuccess", AppStore.Purchase(productId.ToString()));
	}
	
	
	
}
