/*
 * Listens for the billing events about the menu's one upgrade product and passes each outcome to
 * the main menu. A purchase or restore is recorded and saved before the menu is told. Start
 * subscribes five handlers and OnDestroy removes the same five, so menu must be set before any
 * event arrives. Successes for any other product ID are ignored, while failures and cancellations
 * reach the menu whatever the product.
 */
using UnityEngine;

// Takes the billing's answers and forwards them to the main menu
public class BillingListener : MonoBehaviour 
{
	#region MemberVariables
	
	public MainMenuController menu;
	
	//The product the menu buys
	private const string upgradeOneID = "upgrade1";
	
	#endregion
	
	#region UnityFunctions
	void Start() 
	{
		IABAndroid.PurchaseSucceeded += PurchaseSucceeded;
		IABAndroid.PurchaseFailed += PurchaseFailed;
		IABAndroid.PurchaseCancelled += PurchaseCancelled;
		IABAndroid.RestoreSucceeded += RestoreSucceeded;
		IABAndroid.RestoreFailed += RestoreFailed;
	}
	
	void OnDestroy()
	{
		IABAndroid.PurchaseSucceeded -= PurchaseSucceeded;
		IABAndroid.PurchaseFailed -= PurchaseFailed;
		IABAndroid.PurchaseCancelled -= PurchaseCancelled;
		IABAndroid.RestoreSucceeded -= RestoreSucceeded;
		IABAndroid.RestoreFailed -= RestoreFailed;
	}
	#endregion
	
	#region MemberFunctions
	void PurchaseSucceeded(string productID)
	{
		// The purchase is recorded and saved before the success panel shows, so the saved state
		// already holds it when the menu reacts.
		if(productID == upgradeOneID)
		{
			RecordPurchase();
			menu.ShowSuccessPanel();
		}
	}
	
	void PurchaseFailed(string error)
	{
		menu.ShowFailedPanel(error);
	}
	
	void PurchaseCancelled(string productID)
	{
		menu.PurchaseCanceled();
	}
	
	void RestoreSucceeded(string productID)
	{
		if(productID == upgradeOneID)
		{
			RecordPurchase();
			menu.SuccessfulRestore();
		}
	}
	
	void RestoreFailed(string error)
	{
		menu.FailedRestore(error);
	}
	
	/// <summary>
	/// The flag is set first and then saved; without the Save it would only last for this run.
	/// </summary>
	void RecordPurchase()
	{
		Manager.Instance().SetIsUpdateOnePurchased();
		Manager.Instance().Save();
	}
	#endregion
}
