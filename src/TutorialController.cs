/*
 * Drives a step-by-step onboarding pointer whose progress is one integer saved under "Tutorial" in
 * ObscuredPrefs. Each public step returns at once when "isTutorial" is 0. Otherwise it usually
 * hides the pointers, writes that step's counter value and starts a coroutine. After a short delay
 * the coroutine moves the finger next to one entry of tutUIs and shows it. Menu and shop steps
 * place the finger in world space, gameplay steps set its RectTransform anchored position, and the
 * win and lose steps use the separate fingerTouch object. Start rewinds unfinished progress when
 * the Menu scene loads.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several controllers wake, the last one to wake replaces the others.
    /// </summary>
    public static TutorialController instance;
    /// <summary>
    /// Pointer targets, indexed by step. The highest index read is 24, so a scene that reaches
    /// Tutorial_BackToShop needs at least 25 entries. Entries 0 and 1 are targets both of the
    /// opening steps and of the win and lose steps.
    /// </summary>
    public GameObject[] tutUIs;
    /// <summary>
    /// finger is the main pointer; barTut is hidden by most steps and by DisableFinger.
    /// </summary>
    public GameObject finger, barTut;

    /// <summary>
    /// Second pointer, shown only by the victory and defeat steps and hidden again by
    /// DisableFinger.
    /// </summary>
    public GameObject fingerTouch;
    /// <summary>
    /// Cached in Awake, so finger must be assigned in the inspector before the component wakes.
    /// </summary>
    private Transform fingerTransform;

    private void Awake()
    {
        AndroidGoogleAnalytics.Instance.StartTracking();
        
        // Filling instance in Awake makes it available to other scripts' Start methods in the same
        // scene load.
        instance = this;
        fingerTransform = finger.transform;
        
        // A missing "isRate" key marks a first launch. Only then are the rating and ads flags
        // seeded, so later launches keep whatever values were stored since.
        if (!ObscuredPrefs.HasKey("isRate"))
        {
            ObscuredPrefs.SetInt("isRate", 1);
            ObscuredPrefs.SetInt("RemoveAds", 0);
        }
    }

    void Start()
    {
        // A missing "isTutorial" key marks a first run: the tutorial is switched on and the
        // counter starts at 0.
        if (!ObscuredPrefs.HasKey("isTutorial"))
        {
            ObscuredPrefs.SetInt("isTutorial", 1);
            ObscuredPrefs.SetInt("Tutorial", 0);
        }
        else
        {
            // Progress of 20 or more is left alone. Below that, loading Menu rewinds the counter
            // to the start of its stage and switches isTutorial back on: values 0–11 go back to 0
            // and values 12–14 go back to 12. For example, a saved 13 becomes 12. Values 15–19
            // stay as they are.
            if (ObscuredPrefs.GetInt("Tutorial") < 20)
            {
                if (Application.loadedLevelName == "Menu")
                {
                    if (ObscuredPrefs.GetInt("Tutorial") < 12)
                    {
                        ObscuredPrefs.SetInt("isTutorial", 1);
                        ObscuredPrefs.SetInt("Tutorial", 0);
                    }
                    else if (ObscuredPrefs.GetInt("Tutorial") < 15)
                    {
                        ObscuredPrefs.SetInt("isTutorial", 1);
                        ObscuredPrefs.SetInt("Tutorial", 12);
                    }
                }
            }
        }
    }

    public void Tutorial_1()
    {
        // Tutorial_1 to Tutorial_3 write their value unconditionally, so calling one of them again
        // moves the counter back to it.
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        ObscuredPrefs.SetInt("Tutorial", 1);
        StartCoroutine(DelayTut_1());
    }

    private IEnumerator DelayTut_1()
    {
        // Delays use scaled time, so they stretch when Time.timeScale is lowered. Unity also stops
        // the coroutine if this object is deactivated before the wait ends.
        yield return new WaitForSeconds(1.5f);
        // Places the finger half a world unit right of the target and 1.5 units above it.
        fingerTransform.position = new Vector3(tutUIs[0].transform.position.x + 0.5f, tutUIs[0].transform.position.y + 1.5f, tutUIs[0].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_2()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        ObscuredPrefs.SetInt("Tutorial", 2);
        finger.SetActive(false);
        barTut.SetActive(false);
        StartCoroutine(DelayTut_2());
    }

    private IEnumerator DelayTut_2()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[1].transform.position.x + 0.5f, tutUIs[1].transform.position.y + 1.5f, tutUIs[1].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_3()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        ObscuredPrefs.SetInt("Tutorial", 3);
        finger.SetActive(false);
        barTut.SetActive(false);
        StartCoroutine(DelayTut_3());
    }

    private IEnumerator DelayTut_3()
    {
        yield return new WaitForSeconds(1);
        fingerTransform.position = new Vector3(tutUIs[2].transform.position.x + 0.5f, tutUIs[2].transform.position.y + 1, tutUIs[2].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_4()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        // From here a step advances only from its direct predecessor. For example, Tutorial_4
        // moves 3 to 4 but leaves a counter of 2 or 5 unchanged. The pointer is moved in either
        // case.
        if (ObscuredPrefs.GetInt("Tutorial") == 3)
        {
            ObscuredPrefs.SetInt("Tutorial", 4);
        }
        finger.SetActive(false);
        barTut.SetActive(false);
        StartCoroutine(DelayTut_4());
    }

    private IEnumerator DelayTut_4()
    {
        yield return new WaitForSeconds(0.3f);
        fingerTransform.position = new Vector3(tutUIs[3].transform.position.x + 0.5f, tutUIs[3].transform.position.y + 1, tutUIs[3].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_5()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        if (ObscuredPrefs.GetInt("Tutorial") == 4)
        {
            ObscuredPrefs.SetInt("Tutorial", 5);
        }
        finger.SetActive(false);
        barTut.SetActive(false);
        StartCoroutine(DelayTut_5());
    }

    private IEnumerator DelayTut_5()
    {
        yield return new WaitForSeconds(0.3f);
        fingerTransform.position = new Vector3(tutUIs[4].transform.position.x + 0.5f, tutUIs[4].transform.position.y + 1, tutUIs[4].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_6()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        if (ObscuredPrefs.GetInt("Tutorial") == 5)
        {
            ObscuredPrefs.SetInt("Tutorial", 6);
        }
        finger.SetActive(false);
        barTut.SetActive(false);
        StartCoroutine(DelayTut_6());
    }

    private IEnumerator DelayTut_6()
    {
        yield return new WaitForSeconds(0.2f);
        // Absolute rotation, so a second run points the finger the same way.
        fingerTransform.eulerAngles = new Vector3(0f, 180, -90);
        fingerTransform.position = new Vector3(tutUIs[5].transform.position.x - 1f, tutUIs[5].transform.position.y - 1f, tutUIs[5].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_7()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        // Last menu step of this stage: it hides the pointers and starts no coroutine, so nothing
        // is shown until the next step is called.
        if (ObscuredPrefs.GetInt("Tutorial") == 6)
        {
            ObscuredPrefs.SetInt("Tutorial", 7);
        }
        finger.SetActive(false);
        barTut.SetActive(false);
    }

    //  Tutorial_GamePlay
    public void TutorialGamePlay_1()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        if (ObscuredPrefs.GetInt("Tutorial") == 7)
        {
            ObscuredPrefs.SetInt("Tutorial", 8);
        }
        finger.SetActive(false);
        barTut.SetActive(false);
        StartCoroutine(DelayTutGamePlay_1());
    }

    /// <summary>
    /// Uses anchored UI coordinates instead of world space, so finger needs a RectTransform. The
    /// game then runs at a tenth of normal speed until DisableFinger sets the scale back to 1.
    /// </summary>
    IEnumerator DelayTutGamePlay_1()
    {
        yield return new WaitForSeconds(0.3f);
        finger.GetComponent<RectTransform>().anchoredPosition = new Vector2(-310, -80);
        finger.SetActive(true);
        // While this holds, scaled waits last ten times longer. The 0.2-second delay in
        // TutorialGamePlay_2 takes about 2 real seconds unless DisableFinger ran first.
        Time.timeScale = 0.1f ;
    }

    public void DisableFinger()
    {
        // The exact comparison works because 0.1f is the same value written by DelayTutGamePlay_1.
        // Any other reduced scale set elsewhere is left unchanged.
        if (Time.timeScale == 0.1f)
            Time.timeScale = 1f;
        finger.SetActive(false);
        barTut.SetActive(false);
        fingerTouch.SetActive(false);
    }

    public void TutorialGamePlay_2()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        if (ObscuredPrefs.GetInt("Tutorial") == 8)
        {
            ObscuredPrefs.SetInt("Tutorial", 9);
        }
        // Unlike most steps, this one does not hide finger first. If the finger is showing, it
        // stays at its old spot until the coroutine moves it.
        StartCoroutine(DelayTutGamePlay_2());
    }

    IEnumerator DelayTutGamePlay_2()
    {
        yield return new WaitForSeconds(0.2f);
        finger.GetComponent<RectTransform>().anchoredPosition = new Vector2(-221, -80);
        finger.SetActive(true);
    }

    public void TutorialGamePlay_3()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        // Advances only from 10 to 11; any other counter value is kept, but the pointer still
        // moves.
        if (ObscuredPrefs.GetInt("Tutorial") == 10)
        {
            ObscuredPrefs.SetInt("Tutorial", 11);
        }
        StartCoroutine(DelayTutGamePlay_3());
    }

    IEnumerator DelayTutGamePlay_3()
    {
        yield return new WaitForSeconds(0.5f);
        finger.GetComponent<RectTransform>().anchoredPosition = new Vector2(203f, -98);
        finger.SetActive(true);
    }

    //  TutorialGamePlay_Win-Lose
    public void TutorialGamePlay_Vic()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        // Win and lose both record 12 unconditionally, a value that Start's Menu rewind keeps.
        // DisableFinger also restores a time scale left at 0.1 by the first gameplay step.
        ObscuredPrefs.SetInt("Tutorial", 12);
        DisableFinger();
        StartCoroutine(DelayTutGamePlay_Vic());
    }

    IEnumerator DelayTutGamePlay_Vic()
    {
        yield return new WaitForSeconds(1f);
        // fingerTouch, not finger, marks the target here, placed half a unit right of it and one
        // unit above.
        fingerTouch.transform.position = new Vector3(tutUIs[0].transform.position.x + 0.5f, tutUIs[0].transform.position.y + 1f, tutUIs[0].transform.position.z);
        fingerTouch.SetActive(true);
    }

    public void TutorialGamePlay_Lose()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        ObscuredPrefs.SetInt("Tutorial", 12);
        DisableFinger();
        StartCoroutine(DelayTutGamePlay_Lose());
    }

    IEnumerator DelayTutGamePlay_Lose()
    {
        yield return new WaitForSeconds(1f);
        fingerTouch.transform.position = new Vector3(tutUIs[1].transform.position.x + 0.5f, tutUIs[1].transform.position.y + 1f, tutUIs[1].transform.position.z);
        fingerTouch.SetActive(true);
    }

    public void Tutorial_Award()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        // A fixed 13, so a Menu load at this point rewinds the counter to 12.
        ObscuredPrefs.SetInt("Tutorial", 13);
        StartCoroutine(DelayTut_Award());
    }

    private IEnumerator DelayTut_Award()
    {
        yield return new WaitForSeconds(1.5f);
        fingerTransform.position = new Vector3(tutUIs[6].transform.position.x + 0.5f, tutUIs[6].transform.position.y + 1f, tutUIs[6].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_AwardScene()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        barTut.SetActive(false);
        StartCoroutine(DelayTut_AwardScene());
    }

    private IEnumerator DelayTut_AwardScene()
    {
        yield return new WaitForSeconds(0.5f);
        // WinCount chooses the target: with at least one win the finger points at tutUIs[7],
        // otherwise at tutUIs[8].
        if (GamePlayManager.instance.WinCount >= 1)
        {
            fingerTransform.position = new Vector3(tutUIs[7].transform.position.x + 0.5f, tutUIs[7].transform.position.y + 1f, tutUIs[7].transform.position.z);
        }
        else
        {
            fingerTransform.position = new Vector3(tutUIs[8].transform.position.x + 0.5f, tutUIs[8].transform.position.y + 1f, tutUIs[8].transform.position.z);
        }
        finger.SetActive(true);
    }

    public void Tutorial_BackToMap()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        StartCoroutine(DelayTut_BackToMap());
    }

    private IEnumerator DelayTut_BackToMap()
    {
        yield return new WaitForSeconds(0.5f);
        // Rotation is absolute and persists. Steps that set no angle, such as the shop scenes,
        // inherit whatever the last step wrote, so Tutorial_Shop turns the finger upright again.
        // With the finger turned -90 degrees, it sits one unit right of the target and half a unit
        // below.
        fingerTransform.eulerAngles = new Vector3(0, 0, -90);
        fingerTransform.position = new Vector3(tutUIs[9].transform.position.x + 1f, tutUIs[9].transform.position.y - 0.5f, tutUIs[9].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_Shop()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 16);
        StartCoroutine(DelayTut_Shop());
    }

    private IEnumerator DelayTut_Shop()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.eulerAngles = new Vector3(0, 0, 0);
        fingerTransform.position = new Vector3(tutUIs[10].transform.position.x + 0.5f, tutUIs[10].transform.position.y + 1f, tutUIs[10].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_ShopScene()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        // Scene-entry steps like this one and Tutorial_CharacterUpgradeScene leave the counter
        // unchanged and only move the pointer.
        StartCoroutine(DelayTut_ShopScene());
    }

    private IEnumerator DelayTut_ShopScene()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[11].transform.position.x + 0.5f, tutUIs[11].transform.position.y + 1f, tutUIs[11].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_CharacterUpgradeScene()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        StartCoroutine(DelayTut_CharacterUpgradeScene());
    }

    private IEnumerator DelayTut_CharacterUpgradeScene()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[12].transform.position.x + 0.5f, tutUIs[12].transform.position.y + 1f, tutUIs[12].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_BarUpgradeScene()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        // Writes 16, the same value that Tutorial_Shop writes.
        ObscuredPrefs.SetInt("Tutorial", 16);
        StartCoroutine(DelayTut_BarUpgradeScene());
    }

    private IEnumerator DelayTut_BarUpgradeScene()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[13].transform.position.x + 0.5f, tutUIs[13].transform.position.y + 1f, tutUIs[13].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_Buy()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        // Records 17 only. It touches no pointer and starts no coroutine, so the finger from the
        // previous step stays where it was.
        ObscuredPrefs.SetInt("Tutorial", 17);
    }

    public void Tutorial_Upgrade()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 18);
        StartCoroutine(DelayTut_Upgrade());
    }

    private IEnumerator DelayTut_Upgrade()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[15].transform.position.x + 0.5f, tutUIs[15].transform.position.y + 1f, tutUIs[15].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_UpgradePlus()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 19);
        StartCoroutine(DelayTut_UpgradePlus());
    }

    private IEnumerator DelayTut_UpgradePlus()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[16].transform.position.x + 0.5f, tutUIs[16].transform.position.y + 1f, tutUIs[16].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_X()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        // Reaching 20 puts progress past Start's rewind, so from here on a Menu load keeps the
        // saved value.
        ObscuredPrefs.SetInt("Tutorial", 20);
        StartCoroutine(DelayTut_X());
    }

    private IEnumerator DelayTut_X()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.eulerAngles = new Vector3(0, 0, -90);
        fingerTransform.position = new Vector3(tutUIs[17].transform.position.x + 1.5f, tutUIs[17].transform.position.y - 0.5f, tutUIs[17].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_BackToShop()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 21);
        StartCoroutine(DelayTut_BackToShop());
    }

    private IEnumerator DelayTut_BackToShop()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.eulerAngles = new Vector3(0, 0, 0);
        fingerTransform.position = new Vector3(tutUIs[24].transform.position.x + 0.5f, tutUIs[24].transform.position.y + 1f, tutUIs[24].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_ChoseMap2()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 22);
        StartCoroutine(DelayTut_ChoseMap2());
    }

    private IEnumerator DelayTut_ChoseMap2()
    {
        yield return new WaitForSeconds(0.5f);
        // With no wins yet, the finger points at tutUIs[0] instead of tutUIs[18].
        if (GamePlayManager.instance.WinCount >= 1)
        {
            fingerTransform.position = new Vector3(tutUIs[18].transform.position.x + 0.5f, tutUIs[18].transform.position.y + 1.5f, tutUIs[18].transform.position.z);
        }
        else
        {
            fingerTransform.position = new Vector3(tutUIs[0].transform.position.x + 0.5f, tutUIs[0].transform.position.y + 1.5f, tutUIs[0].transform.position.z);
        }
        finger.SetActive(true);
    }

    public void Tutorial_ShowMap2()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 23);
        StartCoroutine(DelayTut_ShowMap2());
    }

    private IEnumerator DelayTut_ShowMap2()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[19].transform.position.x + 0.5f, tutUIs[19].transform.position.y + 1f, tutUIs[19].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_UnlockSlot()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 24);
        StartCoroutine(DelayTut_UnlockSlot());
    }

    private IEnumerator DelayTut_UnlockSlot()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[20].transform.position.x + 0.5f, tutUIs[20].transform.position.y + 1f, tutUIs[20].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_ClickUnlock()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 25);
        StartCoroutine(DelayTut_ClickUnlock());
    }

    private IEnumerator DelayTut_ClickUnlock()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[21].transform.position.x + 0.5f, tutUIs[21].transform.position.y + 1f, tutUIs[21].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_ClickChose()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        ObscuredPrefs.SetInt("Tutorial", 26);
        StartCoroutine(DelayTut_ClickChose());
    }

    private IEnumerator DelayTut_ClickChose()
    {
        yield return new WaitForSeconds(0.5f);
        fingerTransform.position = new Vector3(tutUIs[22].transform.position.x + 0.5f, tutUIs[22].transform.position.y + 1f, tutUIs[22].transform.position.z);
        finger.SetActive(true);
    }

    public void Tutorial_ClickBattle()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0) return;
        finger.SetActive(false);
        // Keeps the counter at 26, the value Tutorial_ClickChose already wrote.
        ObscuredPrefs.SetInt("Tutorial", 26);
        StartCoroutine(DelayTut_ClickBattle());
    }

    private IEnumerator DelayTut_ClickBattle()
    {
        yield return new WaitForSeconds(0.5f);
        // Uses the same mirrored, sideways orientation as DelayTut_6, with the finger one unit
        // left of the target and one unit below.
        fingerTransform.eulerAngles = new Vector3(0, 180, -90);
        fingerTransform.position = new Vector3(tutUIs[23].transform.position.x - 1f, tutUIs[23].transform.position.y - 1f, tutUIs[23].transform.position.z);
        finger.SetActive(true);
    }
}
