using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// Buys and restores the store's products through the billing plug-in, and hands each product
/// bought to StoreSuccessfullPurchaseEventListener on every object of the loaded scene. The
/// products bought are kept and handed on again in each scene loaded after, once its Start calls
/// have run, so that the menu's listeners take a product bought in the Store scene.
/// </summary>
public class PurchaseHandler : MonoBehaviour
{
	public static readonly List<string> boughtProducts = new List<string>();

	void Start()
	{
		Invoke("HandOnBought", 0);
	}

	void HandOnBought()
	{
		foreach (string productId in boughtProducts)
		{
			HandOn(productId);
		}
	}

	public void Purchase(string id)
	{
		// The store's ids and the products that the listeners know them by.
		string product = string.Empty;
		switch (id)
		{
		case "unlockcars":
			product = "unlockcars";
			break;
		case "unlocklevels":
			product = "unlockall";
			break;
		case "unlockall":
			product = "unlockeverything";
			break;
		case "removeAds":
			product = "removeads";
			break;
		}
		Billing.BuyProduct(ProductId(product), PurchaseFinished);
	}

	public void Restore()
	{
		Billing.RestorePurchases(RestoreFinished);
	}

	/// <summary>
	/// Built as the listeners compare it: the in-app package name on Android and iPhone, then "."
	/// and the product.
	/// </summary>
	string ProductId(string product)
	{
		string packageName = string.Empty;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			packageName = GameConstants.packageNameForInApp;
		}
		return packageName + "." + product;
	}

	void PurchaseFinished(string productId, bool bought)
	{
		Debug.Log("PurchaseHandler: " + productId + " bought " + bought);
		if (bought)
		{
			if (!boughtProducts.Contains(productId))
			{
				boughtProducts.Add(productId);
			}
			HandOn(productId);
		}
	}

	void RestoreFinished(string[] productIds)
	{
		Debug.Log("PurchaseHandler: restored " + productIds.Length);
		foreach (string productId in productIds)
		{
			HandOn(productId);
		}
	}

	void HandOn(string productId)
	{
		foreach (GameObject listener in FindObjectsOfType<GameObject>())
		{
			listener.SendMessage("StoreSuccessfullPurchaseEventListener", productId, SendMessageOptions.DontRequireReceiver);
		}
	}
}
