/*
 * Runs an in-game shop for gold packs and an ad-removal item through the Android billing manager.
 * The static init, triggered from Awake, registers the product IDs, subscribes the purchase,
 * consume and setup handlers once per process, and starts the store. When billing connects,
 * product details are fetched and already-owned items are settled. A successful purchase of a gold
 * product triggers a consume, and only a successful consume credits gold through AddMoney. Ad
 * removal is kept as an obscured preference flag rather than in the money total.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class BuyGoldController : MonoBehaviour
{
    /// <summary>
    /// Gold amounts shown on the pack labels in OnEnable and credited after a consume; as floats,
    /// 15000 renders as "15000".
    /// </summary>
    const float gold_1 = 15000;
    const float gold_2 = 35000;
    const float gold_3 = 80000;
    const float gold_4 = 150000;
    const float gold_5 = 300000;

    /// <summary>
    /// Store SKUs; the switch statements below compare purchase.SKU against these exact strings, so
    /// each must match its store listing.
    /// </summary>
    const string ProductID_1 = "com.pelvetro.heroeswars.defense.removeads";
    const string ProductID_2 = "com.pelvetro.heroeswars.defense.15000";
    const string ProductID_3 = "com.pelvetro.heroeswars.defense.150000";
    const string ProductID_4 = "com.pelvetro.heroeswars.defense.300000";
    const string ProductID_5 = "com.pelvetro.heroeswars.defense.35000";
    const string ProductID_6 = "com.pelvetro.heroeswars.defense.80000";

    public Text txtGold_1;
    public Text txtGold_2;
    public Text txtGold_3;
    public Text txtGold_4;
    public Text txtGold_5;
    public Text txtTotalMoney;


    /// <summary>
    /// Set only after product details load successfully; exposed read-only through isInited.
    /// </summary>
    static bool _isInited = false;

    void Awake()
    {
        init();
    }

    void OnEnable()
    {
        txtGold_1.text = gold_1.ToString();
        txtGold_2.text = gold_2.ToString();
        txtGold_3.text = gold_3.ToString();
        txtGold_4.text = gold_4.ToString();
        txtGold_5.text = gold_5.ToString();
    }

    /// <summary>
    /// Static so that scene reloads or extra instances do not register products or attach handlers
    /// a second time, which would make every billing event run twice.
    /// </summary>
    static bool ListnersAdded = false;

    public static void init()
    {
        if (ListnersAdded) return;

        AndroidInAppPurchaseManager.instance.AddProduct(ProductID_1);
        AndroidInAppPurchaseManager.instance.AddProduct(ProductID_2);
        AndroidInAppPurchaseManager.instance.AddProduct(ProductID_3);
        AndroidInAppPurchaseManager.instance.AddProduct(ProductID_4);
        AndroidInAppPurchaseManager.instance.AddProduct(ProductID_5);
        AndroidInAppPurchaseManager.instance.AddProduct(ProductID_6);		
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        // Called after the handlers are attached so that the setup-finished event cannot arrive
        // before OnBillingConnected is subscribed.
        AndroidInAppPurchaseManager.instance.loadStore();

        // Set last, so it stays false on every path that returns before this point.
        ListnersAdded = true;
    }

    public static void purchase(string SKU)
    {
        AndroidInAppPurchaseManager.instance.purchase(SKU);
    }

    public static void consume(string SKU)
    {
        AndroidInAppPurchaseManager.instance.consume(SKU);
    }

    public static bool isInited
    {
        get
        {
            return _isInited;
        }
    }

    /// <summary>
    /// Gold SKUs are consumed here rather than credited; gold is added only when the consume
    /// succeeds, which ties the credit to the store confirming consumption. The ad-removal SKU is
    /// not consumed, so it stays owned.
    /// </summary>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case ProductID_2:
                consume(ProductID_2);
                break;
            case ProductID_3:
                consume(ProductID_3);
                break;
            case ProductID_4:
                consume(ProductID_4);
                break;
            case ProductID_5:
                consume(ProductID_5);
                break;
            case ProductID_6:
                consume(ProductID_6);
                break;
            case ProductID_1:
                ObscuredPrefs.SetInt("RemoveAds", 1);
                break;

            default:
                break;

        }

    }

    /// <summary>
    /// Credits a fixed gold amount for each consumable SKU and saves it. SKUs not listed, including
    /// the ad-removal one, are ignored.
    /// </summary>
    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {

        switch (purchase.SKU)
        {
            case ProductID_2:
                AddMoney(gold_1);
                break;
            case ProductID_3:
                AddMoney(gold_2);
                break;
            case ProductID_4:
                AddMoney(gold_3);
                break;
            case ProductID_5:
                AddMoney(gold_4);
                break;
            case ProductID_6:
                ObscuredPrefs.SetInt("RemoveAds", 1);
                AddMoney(gold_5);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Failed purchases are dropped without feedback; nothing is credited.
    /// </summary>
    private static void OnProductPurchased(BillingResult result)
    {
        if (result.isSuccess)
        {
            OnProcessingPurchasedProduct(result.purchase);
        }
        else
        {

        }
    }

    private static void OnProductConsumed(BillingResult result)
    {

        if (result.isSuccess)
        {
            OnProcessingConsumeProduct(result.purchase);
        }
        else
        {

        }

    }

    private static void OnBillingConnected(BillingResult result)
    {
        // Unsubscribes first so the handler runs at most once per init, even if setup reports
        // again.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.isSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.instance.retrieveProducDetails();

        }

    }

    /// <summary>
    /// The retrieve handler also removes itself, so a later details request will not rerun the
    /// inventory pass.
    /// </summary>
    private static void OnRetrieveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if (result.isSuccess)
        {
            UpdateStoreData();

            _isInited = true;
        }
        else
        {

        }
    }

    /// <summary>
    /// Finishes items still owned from earlier sessions, such as a purchase whose consume never
    /// completed. Each consume goes through OnProductConsumed, so the gold is credited then, not
    /// here.
    /// </summary>
    private static void UpdateStoreData()
    {
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(ProductID_2))
        {
            consume(ProductID_2);
        }

        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(ProductID_3))
        {
            consume(ProductID_3);
        }
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(ProductID_4))
        {
            consume(ProductID_4);
        }
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(ProductID_5))
        {
            consume(ProductID_5);
        }
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(ProductID_6))
        {
            consume(ProductID_6);
        }
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(ProductID_1))
        {
            ObscuredPrefs.SetInt("RemoveAds", 1);
        }


    }

    /// <summary>
    /// Refreshes the balance label every frame, so changes made by AddMoney from billing callbacks
    /// show up without any explicit refresh.
    /// </summary>
    void Update()
    {
        txtTotalMoney.text = GamePlayManager.instance.gameMoney.ToString();
    }

    // Item 1
    public void ClickItem_1()
    {
        // Logs the click to analytics before starting the purchase; the result arrives later
        // through OnProductPurchased.
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Purchase product 1");
        purchase(ProductID_1);
    }

    // Item 2
    public void ClickItem_2()
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Purchase product 2");
        purchase(ProductID_2);
    }
    // Item 3
    public void ClickItem_3()
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Purchase product 3");
        purchase(ProductID_3);
    }
    // Item 4
    public void ClickItem_4()
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Purchase product 4");
        purchase(ProductID_4);
    }
    // Item 5
    public void ClickItem_5()
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Purchase product 5");
        purchase(ProductID_5);
    }
    // Item 6
    public void ClickItem_6()
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Purchase product 6");
        purchase(ProductID_6);
    }

    /// <summary>
    /// Saves immediately after adding, so gold credited after a consume is not lost if the app
    /// closes before a later save.
    /// </summary>
    public static void AddMoney(float gold)
    {
        GamePlayManager.instance.gameMoney += gold;
        GamePlayManager.instance.SaveInfo();
    }
}
