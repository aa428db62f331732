/*
 * Opens the bank from either the fight bar selection or the character upgrade background. It
 * records the origin in the back button's preScene so that backing out of the bank restores that
 * screen. It then hides the backgrounds, shows the index bar in bank mode and the bank, and sets
 * the Animator's BarStatus to 2.
 */
using UnityEngine;

public class BarBuyGoldController : MonoBehaviour {
    /**********************************************
	 * Bar Gold Script Use for Character Upgrade Scene
	 * ********************************************/
    public GameObject[] objFightBars;
    public GameObject BGBlack, indexBar, objBank;
    public GameObject[] BGCharacterUpgrade;
    public GameObject BGCastle;
    public BackButtonController backButtoninIndexBar;

    public void ClickBuyGold()
    {
        if (objFightBars[0].activeInHierarchy)
        {
            for (int i = 0; i < objFightBars.Length; i++)
            {
                objFightBars[i].SetActive(false);
            }
            backButtoninIndexBar.setPreSceneToChoseCharacter();
        }
        BGBlack.SetActive(false);
        if (BGCharacterUpgrade[0].activeInHierarchy)
        {
            // Only the first two entries are hidden, so the array needs at least two.
            for (int i = 0; i < 2; i++)
            {
                BGCharacterUpgrade[i].SetActive(false);
            }
            backButtoninIndexBar.setPreSceneToUpgrade();
        }
        BGCastle.SetActive(false);
        indexBar.SetActive(true);
        indexBar.GetComponent<IndexBarController>().BankScene();
        objBank.SetActive(true);
        GetComponent<Animator>().SetInteger("BarStatus", 2);
    }

    /// <summary>
    /// Cancel uses the same BarStatus value but only hides the black backdrop.
    /// </summary>
    public void ClickCancleBuyGold()
    {
        GetComponent<Animator>().SetInteger("BarStatus", 2);
        BGBlack.SetActive(false);
    }
}
