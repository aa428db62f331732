/*
 * Runs a skill upgrade screen for five skills, each with three levels that are bought with stars.
 * On enable it parses the saved user record stored under the "UserInfo" key with ObscuredPrefs,
 * selects Skill_1, and fills in every skill's name, damage, time, icon and level pips. ChoseSkill
 * loads one skill's values into shared fields (fSkillLevel, fStarToUpgrade, fDame,
 * jsonCurrentSkill) and points currentLevels and the txtCur* references at that skill's widgets.
 * UpgradeSKill works from those fields, so a skill must be chosen before an upgrade. A paid
 * upgrade writes the new level, damage and cost back into the JSON, saves it, then reloads money
 * and stars into GamePlayManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;
public class UpgradeSkillManager : MonoBehaviour {
    public GameObject IconStatus_3;
    /// <summary>
    /// The levelSkill_N arrays hold each skill's level pip images, and indices 0 to 2 are used, so
    /// each needs at least three entries. txtSkillInfo holds the text lines that WriteInfoOfSkill
    /// wraps the description across.
    /// </summary>
    public GameObject[] levelSkill_1, levelSkill_2, levelSkill_3, levelSkill_4, levelSkill_5, txtSkillInfo;
    public GameObject txtStar, iconStar, indexBar, iconSkill_1, iconSkill_2, iconSkill_3, iconSkill_4, iconSkill_5, btnUpgrade, iconCurrentSkill, imgHaloCurrentSkill, txtMoney;
    public GameObject[] SkillsName, SkillsDame, SkillsTime;                                //Hiển thị tên, sát thương và thời gian của kỹ năng

    public GameObject upgradeParticle, BGNotEnough, bgBlack;

    /// <summary>
    /// The arrSkillIcons_N arrays are indexed by skill level, 0 through 3, so each needs four
    /// sprites. spriteCurrentLevels[1] marks a bought level pip and spriteCurrentLevels[0] an
    /// unbought one.
    /// </summary>
    public Sprite[] arrSkillIcons_1, arrSkillIcons_2, arrSkillIcons_3, arrSkillIcons_4, arrSkillIcons_5, spriteCurrentLevels;
    /// <summary>
    /// Points at the three pip objects of the selected skill, so ShowCurrentLevel can repaint them
    /// without knowing which skill is selected.
    /// </summary>
    private GameObject[] currentLevels = new GameObject[3];

    /// <summary>
    /// These point at the selected skill's name, damage and time text objects. ChoseSkill_N sets
    /// them, and UpgradeSKill refreshes them after a purchase.
    /// </summary>
    private GameObject  txtCurName, txtCurDame, txtCurTime;
    private string strCurrentSkillName, strSkillInfo;
    /// <summary>
    /// These hold the selected skill's values read from JSON. A level of 3 or more is treated as
    /// maxed.
    /// </summary>
    private float fSkillLevel, fStarToUpgrade, fDame;

    /// <summary>
    /// jsonUser is the whole saved record, jsonSkillInfo is its SkillInfo object, and
    /// jsonCurrentSkill is the entry for strCurrentSkillName. UpdateSkillInfo changes these and
    /// serializes jsonUser.
    /// </summary>
    private JSONObject jsonUser,jsonSkillInfo, jsonCurrentSkill;
    private AudioSource audioUpgrade;


    
    void OnEnable()
    {
        // The record is parsed again on every enable, so values saved while the screen was hidden
        // are picked up.
        jsonUser = new JSONObject(ObscuredPrefs.GetString("UserInfo"));
        jsonSkillInfo = jsonUser["SkillInfo"];
        audioUpgrade = GetComponent<AudioSource>();


        strCurrentSkillName = "Skill_1";

        jsonCurrentSkill = jsonSkillInfo[strCurrentSkillName];
        fSkillLevel = jsonCurrentSkill["Level"].f;
        strSkillInfo = jsonCurrentSkill["Info"].str;
        fStarToUpgrade = jsonCurrentSkill["Star"].f;
       
        // Seeds currentLevels with Skill_1's pips. ChoseSkill below sets the same references
        // again.
        for (int i = 0; i < 3; i++)
        {
            currentLevels[i] = levelSkill_1[i];
        }


        if (fSkillLevel >= 3)
            btnUpgrade.SetActive(false);

        indexBar.GetComponent<IndexBarController>().SkillScene();

        iconCurrentSkill = iconSkill_1;
        // Sets all selection state for Skill_1, including the halo position, the star cost text
        // and the pip sprites.
        ChoseSkill("Skill_1");


        // Assumes SkillsName, SkillsDame and SkillsTime have the same length and that SkillInfo
        // holds keys Skill_1 up to that count.
        for (int i = 0; i < SkillsName.Length; i++)
        {
            ShowInfoOfSkill("Skill_" + (i + 1).ToString(), SkillsName[i], SkillsDame[i], SkillsTime[i]);
        }

        // Paints each skill's icon and pips from its own saved level, whichever skill is selected.
        ShowLevelOfSkillOnLoad("Skill_1");
        ShowLevelOfSkillOnLoad("Skill_2");
        ShowLevelOfSkillOnLoad("Skill_3");
        ShowLevelOfSkillOnLoad("Skill_4");
        ShowLevelOfSkillOnLoad("Skill_5");

    }

    /// <summary>
    /// Reloads level, info, cost and damage from jsonSkillInfo on every call, so the shown values
    /// always come from the current JSON and not from earlier fields.
    /// </summary>
    public void ChoseSkill(string strSkillName)         //Hiển thị thông tin về từng kỹ năng
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Chose skill " + strSkillName + "to Upgrade");
        strCurrentSkillName = strSkillName;
        jsonCurrentSkill = jsonSkillInfo[strCurrentSkillName];
        fSkillLevel = jsonCurrentSkill["Level"].f;
        strSkillInfo = jsonCurrentSkill["Info"].str;
        fStarToUpgrade = jsonCurrentSkill["Star"].f;
        fDame = jsonCurrentSkill["Dame"].f;
        switch (strSkillName)
        {
            case "Skill_1":
                ChoseSkill_1();
                break;
            case "Skill_2":
                ChoseSkill_2();
                break;
            case "Skill_3":
                ChoseSkill_3();
                break;
            case "Skill_4":
                ChoseSkill_4();
                break;
            case "Skill_5":
                ChoseSkill_5();
                break;
        }
        // ShowCurrentLevel ignores its argument and works from fSkillLevel, which was just loaded.
        ShowCurrentLevel(0);

        // ShowCurrentLevel leaves the star icon and text alone when the level is 0, so this block
        // is what shows them for a skill with no levels bought.
        if (fSkillLevel >= 3)
        {
            btnUpgrade.SetActive(false);
            iconStar.SetActive(false);
            txtStar.SetActive(false);
        }
        else
        {
            btnUpgrade.SetActive(true);
            iconStar.SetActive(true);
            txtStar.SetActive(true);
        }
    }

    #region - Chose Skill - 
    /// <summary>
    /// The five ChoseSkill_N methods differ only in which icon and level arrays they use and in the
    /// text index, 0 to 4. IconStatus_3 previews the icon for the current level.
    /// </summary>
    private void ChoseSkill_1()
    {
        IconStatus_3.GetComponent<Image>().sprite = arrSkillIcons_1[(int)fSkillLevel];
        for (int i = 0; i < 3; i++)
        {
            currentLevels[i] = levelSkill_1[i];
        }

        // Moves the halo under the chosen icon's parent, then resets anchoredPosition so it sits
        // at (0, -2) relative to the new parent.
        imgHaloCurrentSkill.transform.SetParent(iconSkill_1.transform.parent.transform);
        imgHaloCurrentSkill.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2);

        WriteInfoOfSkill(jsonCurrentSkill["Info"].str);
        txtStar.GetComponent<Text>().text = fStarToUpgrade.ToString();
        iconCurrentSkill = iconSkill_1;


        txtCurName  = SkillsName[0];
        txtCurDame = SkillsDame[0];
        txtCurTime = SkillsTime[0];
    }

    private void ChoseSkill_2()
    {
        IconStatus_3.GetComponent<Image>().sprite = arrSkillIcons_2[(int)fSkillLevel];

        for (int i = 0; i < 3; i++)
        {
            currentLevels[i] = levelSkill_2[i];
        }

        imgHaloCurrentSkill.transform.SetParent(iconSkill_2.transform.parent.transform);
        imgHaloCurrentSkill.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2);

        WriteInfoOfSkill(jsonCurrentSkill["Info"].str);
        txtStar.GetComponent<Text>().text = fStarToUpgrade.ToString();
        iconCurrentSkill = iconSkill_2;


        txtCurName = SkillsName[1];
        txtCurDame = SkillsDame[1];
        txtCurTime = SkillsTime[1];
    }

    private void ChoseSkill_3()
    {
        IconStatus_3.GetComponent<Image>().sprite = arrSkillIcons_3[(int)fSkillLevel];

        for (int i = 0; i < 3; i++)
        {
            currentLevels[i] = levelSkill_3[i];
        }

        imgHaloCurrentSkill.transform.SetParent(iconSkill_3.transform.parent.transform);
        imgHaloCurrentSkill.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2);

        WriteInfoOfSkill(jsonCurrentSkill["Info"].str);
        txtStar.GetComponent<Text>().text = fStarToUpgrade.ToString();
        iconCurrentSkill = iconSkill_3;


        txtCurName = SkillsName[2];
        txtCurDame = SkillsDame[2];
        txtCurTime = SkillsTime[2];
    }

    private void ChoseSkill_4()
    {
        IconStatus_3.GetComponent<Image>().sprite = arrSkillIcons_4[(int)fSkillLevel];

        for (int i = 0; i < 3; i++)
        {
            currentLevels[i] = levelSkill_4[i];
        }

        imgHaloCurrentSkill.transform.SetParent(iconSkill_4.transform.parent.transform);
        imgHaloCurrentSkill.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2);

        WriteInfoOfSkill(jsonCurrentSkill["Info"].str);
        txtStar.GetComponent<Text>().text = fStarToUpgrade.ToString();
        iconCurrentSkill = iconSkill_4;


        txtCurName = SkillsName[3];
        txtCurDame = SkillsDame[3];
        txtCurTime = SkillsTime[3];
    }

    private void ChoseSkill_5()
    {
        IconStatus_3.GetComponent<Image>().sprite = arrSkillIcons_5[(int)fSkillLevel];

        for (int i = 0; i < 3; i++)
        {
            currentLevels[i] = levelSkill_5[i];
        }

        imgHaloCurrentSkill.transform.SetParent(iconSkill_5.transform.parent.transform);
        imgHaloCurrentSkill.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2);

        WriteInfoOfSkill(jsonCurrentSkill["Info"].str);
        txtStar.GetComponent<Text>().text = fStarToUpgrade.ToString();
        iconCurrentSkill = iconSkill_5;


        txtCurName = SkillsName[4];
        txtCurDame = SkillsDame[4];
        txtCurTime = SkillsTime[4];
    }
    #endregion

    private void  WriteInfoOfSkill(string info)

    {
        // Splits on single spaces. Two spaces in a row give an empty word that still counts 1
        // toward the line width.
        string[] strSkillInfoDevided = info.Split(' ');

        // j is the index of the first word not yet placed. It carries from one text line to the
        // next.
        int j = 0;
        // Clears every line first, so a shorter description leaves no text behind from the skill
        // shown before.
        for (int i = 0; i < txtSkillInfo.Length; i++)
        {
            txtSkillInfo[i].GetComponent<Text>().text = string.Empty;
        }

        for (int i = 0; i < txtSkillInfo.Length; i++)       // So dong chu trong bang thong tin
        {
            int count = 0;
            string strLine = string.Empty;

            for (int z = j; z < strSkillInfoDevided.Length; z++)        // Dua tu trong buoc hien tai vao string line
            {
                // Each line fits at most 19 characters, counting one space per word. For "Hit all
                // enemies in range", the running counts are 4, 8, 16 and 19. Adding "range" gives
                // 19 + 5 + 1 = 25, which is over 19, so "range" starts the second line. A word of
                // 19 characters or more never fits, so j never moves past it and every later line
                // stays empty.
                if (count + strSkillInfoDevided[z].Length + 1 <= 19)          // So ky tu trong 1 dong Text
                {
                    count += strSkillInfoDevided[z].Length + 1;
                    strLine += " " + strSkillInfoDevided[z];
                    if (z == strSkillInfoDevided.Length - 1)
                    {
                        // Once the last word fits, j jumps past the end so the outer loop stops
                        // after writing this line.
                        j = strSkillInfoDevided.Length;
                    }
                }
                else
                {
                    j = z;
                    break;
                }
            }
            // Trim removes the space that was put before the first word of the line.
            txtSkillInfo[i].GetComponent<Text>().text = strLine.Trim();

            if (j >= strSkillInfoDevided.Length)
                break;
        }
    }

    /*========show_level_hien tai=======*/
    private void ShowCurrentLevel(int level)
    {
        // Example: with fSkillLevel 2, pips 0 and 1 get the bought sprite and pip 2 gets the
        // unbought one. At 3 or more, all three show as bought and the upgrade controls are
        // hidden.
        if (fSkillLevel < 3)
        {
            if (fSkillLevel > 0)
            {
                for (int i = 0; i < fSkillLevel; i++)       // gan level da mua
                {
                    currentLevels[i].GetComponent<Image>().sprite = spriteCurrentLevels[1];
                }

                // Counts down from 2 to fSkillLevel. For level 1 it repaints pips 2 and 1, and pip
                // 1 was already painted by the loop above.
                for (int i = 2; i >= fSkillLevel; i--)      //gan level chua mua
                {
                    currentLevels[i].GetComponent<Image>().sprite = spriteCurrentLevels[0];
                }
                btnUpgrade.SetActive(true);
                iconStar.SetActive(true);
                txtStar.SetActive(true);
                StartCoroutine(SetSpriteCurrentSkill((int)fSkillLevel));
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    currentLevels[i].GetComponent<Image>().sprite = spriteCurrentLevels[0];
                }
                btnUpgrade.SetActive(true);
                StartCoroutine(SetSpriteCurrentSkill((int)fSkillLevel));
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)     // Level MAX
            {
                currentLevels[i].GetComponent<Image>().sprite = spriteCurrentLevels[1];
            }
    
            btnUpgrade.SetActive(false);
            iconStar.SetActive(false);
            txtStar.SetActive(false);
            StartCoroutine(SetSpriteCurrentSkill((int)fSkillLevel));
        }
    }

    /// <summary>
    /// Works out which skill is selected by comparing the iconCurrentSkill reference with each
    /// icon, then sets that icon's sprite for levelNumber right away. At level 3 this reads index
    /// 3.
    /// </summary>
    IEnumerator SetSpriteCurrentSkill(int levelNumber)
    {
        if (iconCurrentSkill == iconSkill_1)
        {
            iconCurrentSkill.GetComponent<Image>().sprite = arrSkillIcons_1[levelNumber];
        }
        else if (iconCurrentSkill == iconSkill_2)
        {
            iconCurrentSkill.GetComponent<Image>().sprite = arrSkillIcons_2[levelNumber];
        }
        else if (iconCurrentSkill == iconSkill_3)
        {
            iconCurrentSkill.GetComponent<Image>().sprite = arrSkillIcons_3[levelNumber];
        }
        else if (iconCurrentSkill == iconSkill_4)
        {
            iconCurrentSkill.GetComponent<Image>().sprite = arrSkillIcons_4[levelNumber];
        }
        else if (iconCurrentSkill == iconSkill_5)
        {
            iconCurrentSkill.GetComponent<Image>().sprite = arrSkillIcons_5[levelNumber];
        }

        // After one second it copies iconCurrentSkill's sprite into the preview. iconCurrentSkill
        // is read when the coroutine resumes, so a new selection made within that second decides
        // which sprite is copied.
        yield return new WaitForSeconds(1f);
        IconStatus_3.GetComponent<Image>().sprite = iconCurrentSkill.GetComponent<Image>().sprite;
    }

    /*-----------------get_info_level-----------------------*/
    private void ShowLevelOfSkillOnLoad(string skillName)
    {
        // Reads from jsonSkillInfo, which by this point is the object set by ShowInfoOfSkill.
        JSONObject jsonSkill = jsonSkillInfo[skillName];
        float fLevel = jsonSkill["Level"].f;

        // Caps the level at 3, the highest icon index. The (int) cast below truncates a fractional
        // level.
        if (fLevel > 3)
        {
            fLevel = 3;
        }

        if (fLevel > 0)
        {
            switch (skillName)
            {
                case "Skill_1":
                    iconSkill_1.GetComponent<Image>().sprite = arrSkillIcons_1[(int)fLevel];
                    break;
                case "Skill_2":
                    iconSkill_2.GetComponent<Image>().sprite = arrSkillIcons_2[(int)fLevel];
                    break;
                case "Skill_3":
                    iconSkill_3.GetComponent<Image>().sprite = arrSkillIcons_3[(int)fLevel];
                    break;
                case "Skill_4":
                    iconSkill_4.GetComponent<Image>().sprite = arrSkillIcons_4[(int)fLevel];
                    break;
                case "Skill_5":
                    iconSkill_5.GetComponent<Image>().sprite = arrSkillIcons_5[(int)fLevel];
                    break;
            }
            for (int i = 0; i < fLevel; i++)
            {
                switch (skillName)
                {
                    case "Skill_1":
                        levelSkill_1[i].GetComponent<Image>().sprite = spriteCurrentLevels[1];
                        break;
                    case "Skill_2":
                        levelSkill_2[i].GetComponent<Image>().sprite = spriteCurrentLevels[1];
                        break;
                    case "Skill_3":
                        levelSkill_3[i].GetComponent<Image>().sprite = spriteCurrentLevels[1];
                        break;
                    case "Skill_4":
                        levelSkill_4[i].GetComponent<Image>().sprite = spriteCurrentLevels[1];
                        break;
                    case "Skill_5":
                        levelSkill_5[i].GetComponent<Image>().sprite = spriteCurrentLevels[1];
                        break;
                }
            }

            // Paints the unbought pips from index 2 down to fLevel. For fLevel 3 this loop does
            // not run.
            for (int i = 2; i >= fLevel; i--)
            {
                switch (skillName)
                {
                    case "Skill_1":
                        levelSkill_1[i].GetComponent<Image>().sprite = spriteCurrentLevels[0];
                        break;
                    case "Skill_2":
                        levelSkill_2[i].GetComponent<Image>().sprite = spriteCurrentLevels[0];
                        break;
                    case "Skill_3":
                        levelSkill_3[i].GetComponent<Image>().sprite = spriteCurrentLevels[0];
                        break;
                    case "Skill_4":
                        levelSkill_4[i].GetComponent<Image>().sprite = spriteCurrentLevels[0];
                        break;
                    case "Skill_5":
                        levelSkill_5[i].GetComponent<Image>().sprite = spriteCurrentLevels[0];
                        break;
                }
            }
        }
        else
        {
            // A level of 0 or below resets only the icon. The pips keep whatever sprite they
            // already had.
            switch (skillName)
            {
                case "Skill_1":
                    iconSkill_1.GetComponent<Image>().sprite = arrSkillIcons_1[0];
                    break;
                case "Skill_2":
                    iconSkill_2.GetComponent<Image>().sprite = arrSkillIcons_2[0];
                    break;
                case "Skill_3":
                    iconSkill_3.GetComponent<Image>().sprite = arrSkillIcons_3[0];
                    break;
                case "Skill_4":
                    iconSkill_4.GetComponent<Image>().sprite = arrSkillIcons_4[0];
                    break;
                case "Skill_5":
                    iconSkill_5.GetComponent<Image>().sprite = arrSkillIcons_5[0];
                    break;
            }
        }
       
    }

    private void ShowInfoOfSkill(string SkillName, GameObject Name, GameObject Dame, GameObject Times)
    {
        // Replaces the shared jsonSkillInfo with the SkillInfo of GamePlayManager's user record.
        // Later calls to ChoseSkill, ShowLevelOfSkillOnLoad and UpdateSkillInfo then read and
        // write that object.
        jsonSkillInfo = GamePlayManager.instance.jsonUser["SkillInfo"];
        JSONObject jsonSkill = jsonSkillInfo[SkillName];

        Name.GetComponent<Text>().text = jsonSkill["Name"].str;      
        // Damage and time are shown with float ToString, so a value of 100 reads "100".
        Dame.GetComponent<Text>().text = jsonSkill["Dame"].f.ToString();
        Times.GetComponent<Text>().text = jsonSkill["Time"].f.ToString();
    }

    /// <summary>
    /// There is no level check here, because the button is hidden at level 3. Example: with 12
    /// stars and a cost of 10, 2 stars remain and the upgrade goes ahead. Exactly enough stars is
    /// also accepted.
    /// </summary>
    public void UpgradeSKill()      // Nâng cấp khả năng 
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Upgrade skill " + strCurrentSkillName);     
        if (GamePlayManager.instance.fStars - fStarToUpgrade >= 0)
        {
            if (GamePlayManager.instance.isOnSound)
            {
                audioUpgrade.Play();
            }
            // The stars are taken off before UpdateSkillInfo, so the Star field it saves already
            // holds the reduced total.
            GamePlayManager.instance.fStars = GamePlayManager.instance.fStars - fStarToUpgrade;
            // UpdateSkillInfo must save first, because UpdateMoneyAndStar reads the record back
            // from ObscuredPrefs and would otherwise show the old values.
            UpdateSkillInfo();
            UpdateMoneyAndStar();
            // Turning the effect off and then on lets it play again, even if it is still active
            // from an earlier upgrade.
            upgradeParticle.SetActive(false);
            upgradeParticle.SetActive(true);
            // Refreshes the selected skill's name, damage and time texts through the txtCur*
            // references set by ChoseSkill_N.
            ShowInfoOfSkill(strCurrentSkillName, txtCurName, txtCurDame, txtCurTime);
        }
        else
        {
            // Too few stars: shows the dimmer and the not-enough popup, and runs its "Down"
            // animation.
            bgBlack.SetActive(true);
            BGNotEnough.SetActive(true);
            BGNotEnough.GetComponent<Animator>().SetBool("Down", true);
        }
        // Runs on both paths. After a purchase it repaints the pips and hides the upgrade controls
        // once fSkillLevel reaches 3.
        ShowCurrentLevel((int)fSkillLevel);
    }

    public void CancelBar()
    {
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Hide NotEnoughStar Popup");
        // Hides the dimmer and runs the popup's "Down" animation back. BGNotEnough itself stays
        // active.
        bgBlack.SetActive(false);
        BGNotEnough.GetComponent<Animator>().SetBool("Down", false);
    }

    private void UpdateMoneyAndStar()       // Update star và coin trong player info               
    {
        // Parses the just-saved record again, so GamePlayManager's jsonUser matches what is
        // stored.
        GamePlayManager.instance.jsonUser = new JSONObject(ObscuredPrefs.GetString("UserInfo"));
        txtMoney.GetComponent<Text>().text = GamePlayManager.instance.jsonUser["Money"].f.ToString();
        // Shows the next cost from jsonCurrentSkill, which UpdateSkillInfo has just written.
        txtStar.GetComponent<Text>().text = jsonCurrentSkill["Star"].f.ToString();

        GamePlayManager.instance.gameMoney = GamePlayManager.instance.jsonUser["Money"].f;
        // Reads the saved Star value, which equals the total left after the cost was taken off.
        GamePlayManager.instance.fStars = GamePlayManager.instance.jsonUser["Star"].f;
    }

    private void UpdateSkillInfo()
    {
        // Cost schedule: Skill_1 adds 100 damage and 5 to the cost at each level, so a cost of 5
        // becomes 10. Skill_2 costs 5 at level 1 and 10 at level 2. Skill_3 and the default case
        // cost 8, then 10. Skill_4 keeps its cost. Only Skill_1 changes fDame.
        fSkillLevel += 1;
        switch (strCurrentSkillName)
        {
            case "Skill_1":
                fDame += 100;
                fStarToUpgrade += 5;
                break;
            case "Skill_2":
                if (fSkillLevel == 1)
                {
                    fStarToUpgrade = 5;
                }
                else if (fSkillLevel == 2)
                {
                    fStarToUpgrade = 10;
                }
                break;
            case "Skill_3":
                if (fSkillLevel == 1)
                {
                    fStarToUpgrade = 8;
                }
                else if (fSkillLevel == 2)
                {
                    fStarToUpgrade = 10;
                }
                break;
            case "Skill_4":
                break;
            default:
                if (fSkillLevel == 1)
                {
                    fStarToUpgrade = 8;
                }
                else if (fSkillLevel == 2)
                {
                    fStarToUpgrade = 10;
                }
                break;
        }

        // Each field is removed and then added again, so the skill entry holds only the new value
        // under each key.
        jsonCurrentSkill.RemoveField("Level");
        jsonCurrentSkill.RemoveField("Dame");
        jsonCurrentSkill.RemoveField("Info");
        jsonCurrentSkill.RemoveField("Star");

        jsonCurrentSkill.AddField("Level", fSkillLevel);
        jsonCurrentSkill.AddField("Dame", fDame);
        jsonCurrentSkill.AddField("Info", strSkillInfo);
        jsonCurrentSkill.AddField("Star", fStarToUpgrade);

        // Puts the changed skill entry back into jsonSkillInfo, and that object is then stored in
        // jsonUser as SkillInfo.
        jsonSkillInfo.RemoveField(strCurrentSkillName);
        jsonSkillInfo.AddField(strCurrentSkillName, jsonCurrentSkill);


        // Stores the star total after the deduction.
        jsonUser.RemoveField("Star");
        jsonUser.AddField("Star", GamePlayManager.instance.fStars);

        jsonUser.RemoveField("SkillInfo");
        jsonUser.AddField("SkillInfo", jsonSkillInfo);


        // Saves the whole record under "UserInfo", the same key OnEnable and UpdateMoneyAndStar
        // read from.
        ObscuredPrefs.SetString("UserInfo", jsonUser.ToString());
    }
}
