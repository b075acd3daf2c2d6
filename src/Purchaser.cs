using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the characters through the store. A purchase completes only when the store confirms it,
/// through the handler of the screen it came from.
/// </summary>
public class Purchaser : IStoreListener {

	static IStoreController m_storeController = null;
	static IExtensionProvider m_storeExtensionProvider = null;
	string m_from = string.Empty;

	/// <summary>
	/// Every product of purchaseID is offered as non-consumable.
	/// </summary>
	public Purchaser()
	{
		purchaseID.Init();
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		for (int i = 0; i < purchaseID.Count(); ++i)
		{
			builder.AddProduct(purchaseID.GetStoreID(i), ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// _from is "menu" or "event"; -1 means the character on offer there.
	/// </summary>
	public void Buy(string _from, int _index)
	{
		if (m_storeController == null)
		{
			return;
		}
		if (_index == -1)
		{
			_index = _from == "menu" ? GUIManager.CharIndexInCenter() : GameControl.gameData.m_indexTempChar;
		}
		m_from = _from;
		m_storeController.InitiatePurchase(purchaseID.GetStoreID(CharManager.GetNameByIndex(_index)));
	}

	public static string GetPrice(string _name)
	{
		if (m_storeController == null || m_storeController.products.WithID(purchaseID.GetStoreID(_name)) == null)
		{
			return string.Empty;
		}
		return m_storeController.products.WithID(purchaseID.GetStoreID(_name)).metadata.localizedPriceString;
	}

	public static bool GetPurchaseredChar(string _name)
	{
		if (m_storeController == null || m_storeController.products.WithID(purchaseID.GetStoreID(_name)) == null)
		{
			return false;
		}
		return m_storeController.products.WithID(purchaseID.GetStoreID(_name)).hasReceipt;
	}

	public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions)
	{
		m_storeController = _controller;
		m_storeExtensionProvider = _extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason _error)
	{
		Debug.Log("Purchasing failed to initialize: " + _error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args)
	{
		if (m_from == "menu")
		{
			GameObject.Find("GUIManager").GetComponent<GUIManager>().BuyClick();
		}
		else if (m_from == "event")
		{
			GameObject.Find("GameEventManager").GetComponent<GameEventManager>().BuyClick();
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason)
	{
		Debug.Log("Purchase of " + _product.definition.id + " failed: " + _reason);
	}
}
