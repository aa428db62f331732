/*
 * Drives a header bar. On enable it reloads the saved user record into GamePlayManager, copying
 * Money and Star into the shared fields and texts, and Update then mirrors fStars every frame.
 * Each scene method sets the title image to one fixed sprite and resizes it; all but AwardScene
 * also refresh the money text.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndexBarController : MonoBehaviour {
    public GameObject objNameCurrentScene;
    public Sprite[] arrSpriteName;
    public Text txtStar;
    public Text txtMoney;

    void OnEnable (){
        UpdateMoneyAndStar ();
    }

    /// <summary>
    /// Star text is rewritten every frame, but money only changes on enable or in a scene method.
    /// </summary>
    void Update () {
        txtStar.text = GamePlayManager.instance.fStars.ToString();
    }

    public void AwardScene () {
        // arrSpriteName needs at least five sprites, indices 0 to 4, one per scene method.
        objNameCurrentScene.GetComponent<Image> ().sprite = arrSpriteName[0];
        objNameCurrentScene.GetComponent<Image>().SetNativeSize();
    }
    public void CharacterScene () {
        objNameCurrentScene.GetComponent<Image> ().sprite = arrSpriteName[1];
        objNameCurrentScene.GetComponent<Image>().SetNativeSize();
        txtMoney.text = GamePlayManager.instance.gameMoney.ToString();
    }
    public void SkillScene () {
        objNameCurrentScene.GetComponent<Image> ().sprite = arrSpriteName[2];
        objNameCurrentScene.GetComponent<Image>().SetNativeSize();
         txtMoney.text = GamePlayManager.instance.gameMoney.ToString();
    }
    public void BaseScene () {
        objNameCurrentScene.GetComponent<Image> ().sprite = arrSpriteName[3];
        objNameCurrentScene.GetComponent<Image>().SetNativeSize();
         txtMoney.text = GamePlayManager.instance.gameMoney.ToString();
    }
    public void BankScene () {
        objNameCurrentScene.GetComponent<Image> ().sprite = arrSpriteName[4];
        objNameCurrentScene.GetComponent<Image>().SetNativeSize();
         txtMoney.text = GamePlayManager.instance.gameMoney.ToString();
    }
    private void UpdateMoneyAndStar () {
        // Replaces the shared jsonUser with the stored UserInfo string, so later code reads the
        // saved Money and Star.
        GamePlayManager.instance.jsonUser = new JSONObject(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("UserInfo"), false);
        txtMoney.text = GamePlayManager.instance.jsonUser["Money"].f.ToString();
        txtStar.text = GamePlayManager.instance.jsonUser["Star"].f.ToString();
        GamePlayManager.instance.gameMoney = GamePlayManager.instance.jsonUser["Money"].f;
        GamePlayManager.instance.fStars = GamePlayManager.instance.jsonUser["Star"].f;
    }
}
