// Stand-in for the store's billing plug-in (StoreManager), a billing service that is not rebuilt:
// no money moves. Like a store it answers on a later frame, never inside the call. A purchase is
// answered unpaid (cancelled) unless a test's own call sets pays; nothing else sets it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreManager : MonoBehaviour {
	private static StoreManager _instance;

	/// <summary>
	/// The stand-in's own, for a test's own call: purchases are paid.
	/// </summary>
	public static bool pays;
	/// <summary>
	/// The stand-in's own, for a test's own call: the store fails to initialize.
	/// </summary>
	public static bool failsToInitialize;
	/// <summary>
	/// The stand-in's own, for a test's own call: purchases fail.
	/// </summary>
	public static bool failsPurchase;

	public event Action onStoreManagerInitSuccess;
	public event Action onStoreManagerInitFailed;
	public event Action<string> onProductPurchaseSuccess;
	public event Action<string> onProductPurchaseFailed;
	public event Action<string> onProductPurchaseAlreadyOwned;
	public event Action<string> onProductPurchaseCancelled;
	public event Action<string> onProductConsumedSuccess;
	public event Action<string> onProductConsumedFailed;

	private bool initialized;
	private Dictionary<string, string> prices = new Dictionary<string, string>();
	private HashSet<string> owned = new HashSet<string>();
	private List<Action> answers = new List<Action>();

	public static StoreManager instance {
		get {
			if (_instance == null) {
				GameObject container = new GameObject("StoreManager");
				DontDestroyOnLoad(container);
				_instance = container.AddComponent<StoreManager>();
			}
			return _instance;
		}
	}

	public bool IsInitialized {
		get { return initialized; }
	}

	/// <summary>
	/// The stand-in's own: the price that the store lists for a product, entered by its caller.
	/// </summary>
	public void setPrice (string product, string price) {
		prices[product] = price;
	}

	public void ReInitializeStore () {
		answers.Add(delegate {
			initialized = !failsToInitialize;
			print("StoreManager - initialized: " + initialized);
			if (initialized && onStoreManagerInitSuccess != null) onStoreManagerInitSuccess();
			if (!initialized && onStoreManagerInitFailed != null) onStoreManagerInitFailed();
		});
	}

	public string GetLocalizedPrice (string product) {
		string price;
		return prices.TryGetValue(product, out price) ? price : string.Empty;
	}

	public void PurchaseProduct (string product, bool consumable) {
		answers.Add(delegate {
			if (failsPurchase) {
				fire("purchase failed", onProductPurchaseFailed, product);
			} else if (!pays) {
				fire("purchase cancelled, unpaid", onProductPurchaseCancelled, product);
			} else if (owned.Contains(product)) {
				fire("already owned", onProductPurchaseAlreadyOwned, product);
			} else {
				owned.Add(product);
				fire("purchased", onProductPurchaseSuccess, product);
			}
		});
	}

	public void ConsumeProduct (string product) {
		answers.Add(delegate {
			if (owned.Remove(product))
				fire("consumed", onProductConsumedSuccess, product);
			else
				fire("consume failed", onProductConsumedFailed, product);
		});
	}

	private void Update () {
		List<Action> due = answers;
		answers = new List<Action>();
		foreach (Action answer in due) {
			answer();
		}
	}

	private static void fire (string answer, Action<string> handler, string product) {
		print("StoreManager - " + product + ": " + answer);
		if (handler != null) handler(product);
	}
}
