/*
 * Shows one deploy button on the battle bar. A slot name of Slot_7, Slot_8 or Slot_9 makes it a
 * skill button, any other name a soldier button. OnEnable reads the user JSON once to pick the
 * sprite and cost text, or locks the button when the slot's SoldierNumber is negative. Update then
 * tints it every frame by comparing that cost with the current PK or gold and the unit limit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonDisplayController : MonoBehaviour
{
    public string slot;
    public Text txtResourseUse;
    private JSONObject jsonUser, jsonSlotInfo, jsonCharacterInfo, jsonCharacter;
    private JSONObject jsonSlot;
    private JSONObject jsonSkillInfo, jsonCurSkill;
    private Image thisImage;

    void Start()
    {
        this.thisImage = GetComponent<Image>();
    }
    /// <summary>
    /// OnEnable runs before Start on first activation, so it fetches the Image directly instead of
    /// relying on thisImage.
    /// </summary>
    void OnEnable()
    {
        this.jsonUser = GamePlayManager.instance.jsonUser;
        this.jsonCharacterInfo = jsonUser["CharacterInfo"];
        this.jsonSlotInfo = jsonUser["SlotInfo"];
        this.jsonSkillInfo = jsonUser["SkillInfo"];


        jsonSlot = jsonSlotInfo[slot];
        if (slot == "Slot_7" || slot == "Slot_8" || slot == "Slot_9")
        {
            if (jsonSlot["SoldierNumber"].f < 0)
            {
                // Removing the EventTrigger makes a locked button ignore input.
                Destroy(GetComponent<EventTrigger>());
                gameObject.GetComponent<Image>().sprite = GamePlayManager.instance.imgLockSkill;
                txtResourseUse.enabled = false;
            }
            else
            {
                // The slot digit sits at index 5, so "Slot_8" gives i = 7, and arrSlots[7] names
                // the skill object.
                int i = int.Parse(slot.Substring(5, 1)) - 1;
                string objName = "Skill_" + GamePlayManager.instance.arrSlots[i].ToString();
                jsonCurSkill = jsonSkillInfo[objName];
                // Each skill has three sprites, one per level. SoldierNumber 2 at Level 3 gives k
                // = (2-1)*3 + 3-1 = 5.
                int k = ((int)jsonSlot["SoldierNumber"].f - 1) * 3 + (int)jsonCurSkill["Level"].f - 1;
                gameObject.GetComponent<Image>().sprite = GamePlayManager.instance.arrSkillSprites[k];

                txtResourseUse.text = jsonCurSkill["PKUse"].f.ToString();
            }
        }
        else
        {
            if (jsonSlot["SoldierNumber"].f < 0)
            {
                Destroy(GetComponent<EventTrigger>());
                gameObject.GetComponent<Image>().sprite = GamePlayManager.instance.imgLock;

                txtResourseUse.enabled = false;
            }
            else
            {
                // For soldier slots, SoldierNumber indexes both the sprite array and
                // arrCharacters, whose name keys the character's gold cost.
                gameObject.GetComponent<Image>().sprite = GamePlayManager.instance.arrSoldierSprites[(int)jsonSlot["SoldierNumber"].f];

                string objName = GamePlayManager.instance.arrCharacters[(int)jsonSlot["SoldierNumber"].f].name;
                this.jsonCharacter = jsonCharacterInfo[objName];
                txtResourseUse.text = jsonCharacter["Gold"].f.ToString();
            }
        }
    }
    void Update()
    {
        StateOfSlot();
    }
    private void StateOfSlot()
    {
        if (slot == "Slot_7" || slot == "Slot_8" || slot == "Slot_9")
        {
            // Skill buttons are tinted only when SoldierNumber is above zero, while soldier
            // buttons below accept zero too.
            if (jsonSlot["SoldierNumber"].f > 0)
            {
                if (GamePlayManager.instance.fPK < jsonCurSkill["PKUse"].f)
                {
                    thisImage.color = new Color32(174, 77, 67, 255);
                    txtResourseUse.color = new Color32(255, 0, 0, 255);
                }
                else
                {
                    thisImage.color = new Color32(255, 255, 255, 255);
                    txtResourseUse.color = new Color32(255, 255, 255, 255);
                }
            }
            
        }
        else
        {
            if (jsonSlot["SoldierNumber"].f >= 0)
            {
                // A soldier button dims when gold is short or the field already holds fMaxLimit
                // units.
                if (GamePlayManager.instance.fGold < jsonCharacter["Gold"].f || GamePlayManager.instance.fLimit >= GamePlayManager.instance.fMaxLimit)
                {
                    thisImage.color = new Color32(230, 60, 60, 255);
                    txtResourseUse.color = new Color32(255, 0, 0, 255);
                }
                else
                {
                    thisImage.color = new Color32(255, 255, 255, 255);
                    txtResourseUse.color = new Color32(255, 255, 255, 255);
                }
            }
        }
        
    }
}
