/*
 * Opens one shop section chosen by the clicked button's GameObject name: "Character", "Skill", or
 * any other name for the base shop. It hides the option and shop bars, activates that section's
 * objects and shows the index bar. During the tutorial only "Character" opens, and at step 21
 * every choice is ignored.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopManager : MonoBehaviour {
	#region Main Variable
	public GameObject btnHideOption,barOption,barShop,indexBar;
	public GameObject[] objCharacterShop,objSkillShop,objBaseShop;
	#endregion

	public void ChoseShop(GameObject obj)
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Chose shop" + obj.name);

		// The Character branch here also moves the tutorial on; other names do nothing in tutorial
		// mode.
		if(ObscuredPrefs.GetInt("isTutorial") == 1)
			//tut shop
		{
			if(ObscuredPrefs.GetInt("Tutorial") == 21)
			{
				return;
			}
			if(obj.name == "Character")
			{
				TutorialController.instance.Tutorial_CharacterUpgradeScene();
				btnHideOption.SetActive(false);
				barOption.SetActive(false);
				barShop.SetActive(false);
				for (int i = 0; i < objCharacterShop.Length; i++) 
				{
					objCharacterShop[i].SetActive(true);
				}
				indexBar.SetActive(true);
			}
		}
		else
		{
			if(obj.name == "Character")
			{
				btnHideOption.SetActive(false);
				barOption.SetActive(false);
				barShop.SetActive(false);
				for (int i = 0; i < objCharacterShop.Length; i++) 
				{
					objCharacterShop[i].SetActive(true);
				}
				indexBar.SetActive(true);
			}
			else if (obj.name == "Skill")
			{
				btnHideOption.SetActive(false);
				barOption.SetActive(false);
				barShop.SetActive(false);
				for (int i = 0; i < objSkillShop.Length; i++) 
				{
					objSkillShop[i].SetActive(true);
				}
				indexBar.SetActive(true);
			}
			else
			{
				btnHideOption.SetActive(false);
				barOption.SetActive(false);
				barShop.SetActive(false);
				for (int i = 0; i < objBaseShop.Length; i++) 
				{
					objBaseShop[i].SetActive(true);
				}
				indexBar.SetActive(true);
			}
		}
	}
}
