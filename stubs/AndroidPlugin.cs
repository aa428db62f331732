// Stand-in for the Android native plugin's services (singletons, Google Analytics, in-app billing, rate-us dialog, native utility, AdMob interstitial): plain classes that reach no phone or network.
using System;
using System.Collections.Generic;

/// <summary>One shared instance per type, made on first use (a plain object here, not a scene object).</summary>
public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
	static T _instance;

	public static T instance {
		get {
			if (_instance == null) _instance = new T();
			return _instance;
		}
	}

	public static T Instance {
		get { return instance; }
	}
}

/// <summary>Analytics: accepts the calls and sends nothing.</summary>
public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { }
	public void SendEvent(string category, string action, string label) { }
}

/// <summary>Interstitial ads: shows nothing.</summary>
public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public void ShowInterstitialAd() { }
}

/// <summary>Opens nothing.</summary>
public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) { }
}

/// <summary>The buttons of the rate-us dialog.</summary>
public enum AndroidDialogResult { RATED, REMIND, DECLINED }

/// <summary>
/// The rate-us dialog. Nothing is shown and nobody answers on their own: the dialog stays open
/// (Current) until Answer is called, which fires ActionComplete once.
/// </summary>
public class AndroidRateUsPopUp
{
	/// <summary>The dialog made last and not answered yet, or null.</summary>
	public static AndroidRateUsPopUp Current { get; private set; }

	public event Action<AndroidDialogResult> ActionComplete;

	public string title { get; private set; }
	public string message { get; private set; }
	public string url { get; private set; }

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		AndroidRateUsPopUp popup = new AndroidRateUsPopUp();
		popup.title = title;
		popup.message = message;
		popup.url = url;
		Current = popup;
		return popup;
	}

	/// <summary>The player's choice: closes the dialog and tells ActionComplete's handlers.</summary>
	public void Answer(AndroidDialogResult result)
	{
		if (Current == this) Current = null;
		Action<AndroidDialogResult> handlers = ActionComplete;
		ActionComplete = null;
		if (handlers != null) handlers(result);
	}
}

/// <summary>One purchase as the store reports it.</summary>
public class GooglePurchaseTemplate
{
	public string SKU;

	public GooglePurchaseTemplate(string sku) { SKU = sku; }
}

/// <summary>The answer to a billing request: success or failure, with the purchase it concerns (null on failure).</summary>
public class BillingResult
{
	public bool isSuccess { get; private set; }
	public string message { get; private set; }
	public GooglePurchaseTemplate purchase { get; private set; }

	public BillingResult(bool success, string message, GooglePurchaseTemplate purchase)
	{
		isSuccess = success;
		this.message = message;
		this.purchase = purchase;
	}
}

/// <summary>What the player owns and has not consumed yet.</summary>
public class AndroidInventory
{
	readonly List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU) { return Find(SKU) != null; }

	internal GooglePurchaseTemplate Find(string sku)
	{
		foreach (GooglePurchaseTemplate p in purchases) {
			if (p.SKU == sku) return p;
		}
		return null;
	}

	internal void Add(GooglePurchaseTemplate p)
	{
		GooglePurchaseTemplate old = Find(p.SKU);
		if (old != null) purchases.Remove(old);
		purchases.Add(p);
	}

	internal void Remove(GooglePurchaseTemplate p) { purchases.Remove(p); }
}

/// <summary>
/// In-app billing. The store connects (loadStore reports success, then retrieveProducDetails
/// does), but every purchase is answered unpaid (a failed result, nothing owned), except the
/// next purchase of a SKU that AnswerPaid named. Answers are given at once, inside the call.
/// </summary>
public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	readonly List<string> products = new List<string>();
	readonly List<string> paidAnswers = new List<string>();
	readonly AndroidInventory _inventory = new AndroidInventory();
	bool connected;

	public AndroidInventory inventory {
		get { return _inventory; }
	}

	public void AddProduct(string SKU)
	{
		if (!products.Contains(SKU)) products.Add(SKU);
	}

	public void loadStore()
	{
		connected = true;
		Fire(ActionBillingSetupFinished, new BillingResult(true, "Billing connected", null));
	}

	public void retrieveProducDetails()
	{
		Fire(ActionRetrieveProducsFinished, connected
			? new BillingResult(true, "Products retrieved", null)
			: new BillingResult(false, "Billing not connected", null));
	}

	public void purchase(string SKU)
	{
		BillingResult result;
		if (!connected) {
			result = new BillingResult(false, "Billing not connected", null);
		} else if (paidAnswers.Remove(SKU)) {
			GooglePurchaseTemplate p = new GooglePurchaseTemplate(SKU);
			_inventory.Add(p);
			result = new BillingResult(true, "Purchased", p);
		} else {
			result = new BillingResult(false, "Unpaid", null);
		}
		Fire(ActionProductPurchased, result);
	}

	public void consume(string SKU)
	{
		GooglePurchaseTemplate p = connected ? _inventory.Find(SKU) : null;
		BillingResult result;
		if (p != null) {
			_inventory.Remove(p);
			result = new BillingResult(true, "Consumed", p);
		} else {
			result = new BillingResult(false, connected ? "Item not owned" : "Billing not connected", null);
		}
		Fire(ActionProductConsumed, result);
	}

	/// <summary>Test hook, and the only way to be paid: the next purchase of this SKU succeeds.</summary>
	public void AnswerPaid(string sku)
	{
		paidAnswers.Add(sku);
	}

	static void Fire(Action<BillingResult> handlers, BillingResult result)
	{
		if (handlers != null) handlers(result);
	}
}
