/*
 * Handles the back button over a set of menu panels: it finds which panel is open by checking
 * activeInHierarchy in a fixed order, hides it, and reopens the shop choice or the map. preScene
 * holds where the bank was opened from. BarBuyGoldController sets it through the two setters
 * before showing the bank, and ReturnScene reads it when leaving the bank. The bank path and the
 * shared tail clear it afterwards. In tutorial mode, only tutorial steps 20 and 15 change any
 * panels.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BackButtonController : MonoBehaviour {
    [SerializeField] private GameObject[] arrChoseCharacterBar;
    public GameObject objAward, objMap, objBank, shopChose, optionBar, btnHide;
    public GameObject[] objCharacter, objSkill, objBase;
    private string preScene;

    /// <summary>
    /// When the bar appears over the award or bank panel, the option bar and hide button are
    /// hidden. Award is checked first.
    /// </summary>
    private void OnEnable()
    {
        if (objAward.activeInHierarchy)
        {
            optionBar.SetActive(false);
            btnHide.SetActive(false);
        }
        else if (objBank.activeInHierarchy)
        {
            optionBar.SetActive(false);
            btnHide.SetActive(false);
        }
    }

    public void setPreSceneToChoseCharacter()
    {
        preScene = "SceneChoseArmy";
    }

    public void setPreSceneToUpgrade()
    {
        preScene = "SceneUpgrade";
    }

    public void ReturnScene()
    {
        // Tutorial mode is active when isTutorial is 1. Other steps fall through and only clear
        // preScene at the end.
        if (ObscuredPrefs.GetInt("isTutorial") == 1)
        {
            // objCharacter[0] stands for the whole character group, so the array must not be
            // empty. This branch does not return, so it still reaches the preScene reset.
            if (ObscuredPrefs.GetInt("Tutorial") == 20 && objCharacter[0].activeInHierarchy)
            {
                for (int i = 0; i < objCharacter.Length; i++)
                {
                    objCharacter[i].SetActive(false);
                }
                shopChose.SetActive(true);
                this.gameObject.transform.parent.gameObject.SetActive(false);
                optionBar.SetActive(true);
            }
            if (ObscuredPrefs.GetInt("Tutorial") == 15 && objAward.activeInHierarchy)
            {
                // Step 15 runs only if step 20 did not, because Tutorial holds one value.
                TutorialController.instance.DisableFinger();
                objAward.SetActive(false);
                optionBar.SetActive(true);
                optionBar.GetComponent<OptionManager>().EnableScene(objMap);
                // The parent is the index bar that holds IndexBarController, so this hides the
                // whole bar.
                this.gameObject.transform.parent.gameObject.SetActive(false);
                return;
            }
        }
        else
        {

            // EVENT
            if (objAward.activeInHierarchy)
            {
                AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Back from AwardScene");
                objAward.SetActive(false);
                optionBar.SetActive(true);
                optionBar.GetComponent<OptionManager>().EnableScene(objMap);
                this.gameObject.transform.parent.gameObject.SetActive(false);
                return;
            }

            else if (objBank.activeInHierarchy)
            {
                AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Back from BankScene");
                objBank.SetActive(false);
                optionBar.SetActive(true);
                // A null value means the bank was opened without a recorded origin, so control
                // goes back to the map.
                if (preScene == null)
                {
                    optionBar.GetComponent<OptionManager>().EnableScene(objMap);
                }
                else if (preScene == "SceneUpgrade")
                {
                    // This reopens the character upgrade objects hidden by BarBuyGoldController,
                    // then lets the index bar switch to its character mode.
                    for (int i = 0; i < objCharacter.Length; i++)
                    {
                        objCharacter[i].SetActive(true);
                    }
                    transform.parent.gameObject.GetComponent<IndexBarController>().CharacterScene();
                }
                else if (preScene == "SceneChoseArmy")
                {
                    // Shows the fight selection bars again and hides the index bar.
                    for (int i = 0; i < arrChoseCharacterBar.Length; i++)
                    {
                        arrChoseCharacterBar[i].SetActive(true);
                    }
                    transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    optionBar.GetComponent<OptionManager>().EnableScene(objMap);
                }
                // Returns early; the shared tail below would otherwise reopen shopChose over the
                // restored screen. The origin is cleared here too, as the tail would.
                preScene = null;
                return;
            }
            else if (objCharacter[0].activeInHierarchy)
            {
                AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Back from UpgradeCharacterScene");
                for (int i = 0; i < objCharacter.Length; i++)
                {
                    objCharacter[i].SetActive(false);
                }
            }
            else if (objSkill[0].activeInHierarchy)
            {
                AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Back from UpgradeSkillScene");
                for (int i = 0; i < objSkill.Length; i++)
                {
                    objSkill[i].SetActive(false);
                }
            }
            else
            {
                AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Back from UpgradeBaseScene");
                for (int i = 0; i < objBase.Length; i++)
                {
                    objBase[i].SetActive(false);
                }
            }
            // Shared tail for the character, skill and base panels. It returns to the shop choice.
            shopChose.SetActive(true);
            this.gameObject.transform.parent.gameObject.SetActive(false);
            optionBar.SetActive(true);
        }
        preScene = null;
    }
}
