/*
 * Switches the menu's panels (map choice, shop, award, gold buy, menu) and shows or hides the
 * bottom option bar. isHideOptionBar, the toggle button's sprite and the bar animator's "isHide"
 * bool are kept in step. ResizeButton enlarges the nav button of the chosen panel. While the
 * "isTutorial" pref is 1, HideOptionBar and EnableScene act only at certain "Tutorial" pref values
 * and pass control to TutorialController at some of them. Panels are matched by GameObject name
 * rather than by reference.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class OptionManager : MonoBehaviour {
    Animator animHideOption;
    public bool isHideOptionBar;
    public GameObject objMapChose, objAward, objShop, objGoldBuy, objMenu;
    public GameObject btnHideOption, barOption;
    public Sprite[] imgHideButton;
    public GameObject effect;
    public GameObject indexBar;
    public GameObject notiAward;
    public GameObject btnMenu,btnMapchose,btnAward,btnUpgrade, btnBank;
    public GameObject barMapInfo;
	// Use this for initialization
	void Awake () {
        // The bar's animator is cached here for HideOptionBar and EnableScene.
        animHideOption = barOption.GetComponent<Animator>();
	}
    void OnEnable()
    {
        isHideOptionBar = false;
        // The toggle button is shown again because the menu branch of EnableScene deactivates it.
        btnHideOption.SetActive(true);
        // The award badge follows GamePlayManager.CheckReward each time this object is enabled.
        if (GamePlayManager.instance.CheckReward())
        {
            notiAward.SetActive(true);
        }
        else
        {
            notiAward.SetActive(false);
        }

        // At tutorial step 20, enabling hands control to TutorialController.
        if (ObscuredPrefs.GetInt("Tutorial") == 20)
        {
            TutorialController.instance.Tutorial_BackToShop();

        }
    }
    public void HideOptionBar()
    {

        // During the tutorial, the toggle responds only at steps 2 and 23. A press at any other
        // step does nothing.
        if (ObscuredPrefs.GetInt("isTutorial") == 1)
        {
            if (ObscuredPrefs.GetInt("Tutorial") == 2 || ObscuredPrefs.GetInt("Tutorial") == 23 )
            {
                // The toggle is ignored while the map info bar is active and its animator's
                // BarStatus is 1.
                if (barMapInfo.activeInHierarchy && barMapInfo.GetComponent<Animator>().GetInteger("BarStatus") == 1) { return; }
                if (!isHideOptionBar)
                {
                    isHideOptionBar = true;
                    btnHideOption.GetComponent<Image>().sprite = imgHideButton[1];
                    // The GetBool check means the animator is written only when the value actually
                    // changes.
                    if (!animHideOption.GetBool("isHide")) { animHideOption.SetBool("isHide", true); }
                    AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Hide option bar");
                }
                else
                {
                    isHideOptionBar = false;
                    btnHideOption.GetComponent<Image>().sprite = imgHideButton[0];
                    if (animHideOption.GetBool("isHide")) { animHideOption.SetBool("isHide", false); }
                    AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Show option bar");
                }
                
            }
        }
        else
        {
            // This is the same toggle as the tutorial branch, but with no step check and no
            // analytics event.
            if (barMapInfo.activeInHierarchy && barMapInfo.GetComponent<Animator>().GetInteger("BarStatus") == 1) { return; }
            if (!isHideOptionBar)
            {
                isHideOptionBar = true;
                btnHideOption.GetComponent<Image>().sprite = imgHideButton[1];
                if (!animHideOption.GetBool("isHide")) { animHideOption.SetBool("isHide", true); }
            }
            else
            {
                isHideOptionBar = false;
                btnHideOption.GetComponent<Image>().sprite = imgHideButton[0];
                if (animHideOption.GetBool("isHide")) { animHideOption.SetBool("isHide", false); }
            }
        }


    }
    public void EnableScene(GameObject objScene)
    {
        // The analytics event is sent on every call, even when the tutorial branch then ignores
        // the request.
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Enable Scene" + objScene.name);
        if (ObscuredPrefs.GetInt("isTutorial") == 1)
        {
            // During the tutorial, only steps 0, 12, 15, 16 and 21 allow opening the map or the
            // shop. Any other name is ignored at these steps.
            if (ObscuredPrefs.GetInt("Tutorial") == 0 || ObscuredPrefs.GetInt("Tutorial") == 21 || ObscuredPrefs.GetInt("Tutorial") == 12 || ObscuredPrefs.GetInt("Tutorial") == 15 || ObscuredPrefs.GetInt("Tutorial") == 16)
            {
                if (objScene.name == objMapChose.name)
                {
                    ResizeButton(btnMapchose, new Vector2(206, 228));
                    objMapChose.SetActive(true);
                    objShop.SetActive(false);
                    objAward.SetActive(false);
                    objGoldBuy.SetActive(false);
                    // Opening the map shows the option bar: the toggle sprite, isHideOptionBar and
                    // the animator all say "shown".
                    btnHideOption.GetComponent<Image>().sprite = imgHideButton[0];
                    isHideOptionBar = false;
                    animHideOption.SetBool("isHide", false);
                    if (!btnHideOption.activeInHierarchy)
                    {
                        btnHideOption.SetActive(true);
                        barOption.SetActive(true);
                    }
                    indexBar.SetActive(false);

                    // At step 16, opening the map also moves the tutorial on to the shop.
                    if (ObscuredPrefs.GetInt("Tutorial") == 16)
                    {
                        TutorialController.instance.Tutorial_Shop();
                    }
                }
                else if (objScene.name == objShop.name)
                {
                    ResizeButton(btnUpgrade, new Vector2(208, 239.94f));
                    objMapChose.SetActive(false);
                    objShop.SetActive(true);
                    objAward.SetActive(false);
                    objGoldBuy.SetActive(false);
                    indexBar.SetActive(false);
                    // The index bar is hidden, but its child at index 1 is activated, so that
                    // child shows when the bar is next enabled. This needs the index bar to have
                    // at least two children.
                    indexBar.transform.GetChild(1).gameObject.SetActive(true);

                    // Every shop open at the allowed steps calls Tutorial_ShopScene.
                    TutorialController.instance.Tutorial_ShopScene();
                }
            }
            else
            {
                // At the other tutorial steps, only step 13 with the award panel does anything.
                // Every other request is dropped.
                if(ObscuredPrefs.GetInt("Tutorial") == 13 && objScene.name == objAward.name)
                {
                    objMapChose.SetActive(false);
                    objShop.SetActive(false);
                    objAward.SetActive(true);
                    objGoldBuy.SetActive(false);
                    indexBar.SetActive(true);
                }

            }
        }else
        {
            // Outside the tutorial, the award badge is refreshed on every panel switch.
            if(GamePlayManager.instance.CheckReward())
            {
                notiAward.SetActive(true);
            }
            else
            {
                notiAward.SetActive(false);
            }
            if (objScene.name == objMapChose.name)
            {
                ResizeButton(btnMapchose, new Vector2(206, 228));
                objMapChose.SetActive(true);
                objShop.SetActive(false);
                objAward.SetActive(false);
                objGoldBuy.SetActive(false);
                btnHideOption.GetComponent<Image>().sprite = imgHideButton[0];
                isHideOptionBar = false;
                animHideOption.SetBool("isHide", false);
                
                // The bar and the toggle are reactivated only if the menu branch had turned them
                // off.
                if (!btnHideOption.activeInHierarchy) {
                    btnHideOption.SetActive(true);
                    barOption.SetActive(true);
                }
                indexBar.SetActive(false);
            }
            else if (objScene.name == objShop.name)
            {
                ResizeButton(btnUpgrade, new Vector2(208, 239.94f));
                objMapChose.SetActive(false);
                objShop.SetActive(true);
                objAward.SetActive(false);
                objGoldBuy.SetActive(false);
                indexBar.SetActive(false);
                indexBar.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (objScene.name == objGoldBuy.name)
            {
                ResizeButton(btnBank, new Vector2(214, 234));
                objMapChose.SetActive(false);
                objShop.SetActive(false);
                objAward.SetActive(false);
                objGoldBuy.SetActive(true);
                indexBar.SetActive(true);
                // The gold-buy panel puts the index bar into bank mode, so indexBar must carry an
                // IndexBarController.
                indexBar.GetComponent<IndexBarController>().BankScene();
            }
            else if (objScene.name == objAward.name)
            {
                objMapChose.SetActive(false);
                objShop.SetActive(false);
                objAward.SetActive(true);
                objGoldBuy.SetActive(false);
                indexBar.SetActive(true);
            }
            else
            {
                // A name matching none of the four panels opens the menu. All panels, the toggle
                // and the option bar are hidden, and GamePlayManager.isJustOpen is set.
                objMapChose.SetActive(false);
                objShop.SetActive(false);
                objAward.SetActive(false);
                objGoldBuy.SetActive(false);
                btnHideOption.SetActive(false);
                barOption.SetActive(false);
                objMenu.SetActive(true);
                indexBar.SetActive(false);
                GamePlayManager.instance.isJustOpen = true;
                indexBar.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
        
    }
    /// <summary>
    /// First resets all five nav buttons to their default sizes, then sets btn last so its size
    /// wins. For example, ResizeButton(btnBank, (214, 234)) leaves the bank button at 214x234 and
    /// the other four at their defaults.
    /// </summary>
    void ResizeButton(GameObject btn, Vector2 size)
    {
        btnMenu.GetComponent<RectTransform>().sizeDelta = new Vector2(142, 170);
        btnMapchose.GetComponent<RectTransform>().sizeDelta = new Vector2(142, 158.03f);
        btnAward.GetComponent<RectTransform>().sizeDelta = new Vector2(177, 155.63f);
        btnUpgrade.GetComponent<RectTransform>().sizeDelta = new Vector2(153, 176.53f);
        btnBank.GetComponent<RectTransform>().sizeDelta = new Vector2(163, 178.53f);
        btn.GetComponent<RectTransform>().sizeDelta = size;
    }
}
