/*
 * Base class for unit controllers. Awake caches the unit's JSON stats, attack sound,
 * CharacterStatus and range child, and OnEnable resets the target list and reloads speed and
 * damage. Every frame, Update chooses attack, idle or move from the CharacterStatus flags and
 * calls the virtual Move that subclasses override. Once the game is won or lost, Update switches
 * to a victory or idle pose by side. Subclass trigger handlers fill lstEnemyAttacking, and
 * RemoveDeadEnemy prunes it before each attack frame, paying rewards for kills.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterControllerManager : MonoBehaviour
{
    protected List<GameObject> lstBodyParts;
    protected float fDame, fSpeed, fArmor, fHp;
    /// <summary>
    /// Shared target list: trigger handlers add to it, Attack methods read it, and RemoveDeadEnemy
    /// and CheckEnemyDead trim it.
    /// </summary>
    public List<GameObject> lstEnemyAttacking;
    protected bool hasEnemy;
    protected AudioSource[] thisAudio;
    protected AudioSource  audioAttack;

    
    protected JSONObject jsonUser;
    protected JSONObject jsonCharacterInfo;
    protected JSONObject jsonThisSoldierInfo;
    protected CharacterStatus thisGameObjectScript;
    protected Transform thisGameObjectTransform;

    protected Transform childRange;

    private void Awake()
    {
        jsonUser = GamePlayManager.instance.jsonUser;
        jsonCharacterInfo = jsonUser["CharacterInfo"];
        // Stats are keyed by the object's name with any "(...)" suffix cut off, so "Knight(Clone)"
        // looks up "Knight".
        jsonThisSoldierInfo = jsonCharacterInfo[GetObjectName()];
        thisAudio = gameObject.GetComponents<AudioSource>();
        // The first AudioSource on the object is taken as the attack sound.
        audioAttack = thisAudio[0];
        
        thisGameObjectScript = gameObject.GetComponent<CharacterStatus>();
        thisGameObjectTransform = transform;
        childRange = thisGameObjectTransform.FindChild("range");

    }
    void OnEnable()
    {
        this.hasEnemy = false;
        this.lstEnemyAttacking = new List<GameObject>();

        fSpeed = jsonThisSoldierInfo["Speed"].f;
        fDame = jsonThisSoldierInfo["Dame"].f;
    }
    
    protected void Update()
    {
        if (!GamePlayManager.instance.isWin && !GamePlayManager.instance.isLose)
        {
              

            // Dead or stunned units skip all behaviour. Attack outranks idle, and idle outranks
            // moving.
            if (!thisGameObjectScript.isDead)
            {

                if (!thisGameObjectScript.isStuned)
                {
                    if (thisGameObjectScript.isAttack)
                    {
                        // The list is purged first, so an empty result ends the attack this frame
                        // instead of swinging at nothing.
                        RemoveDeadEnemy();
                        if (lstEnemyAttacking.Count == 0)
                        {
                            thisGameObjectScript.isAttack = false;
                            return;
                        }
                        // Animation triggers fire only when the animator bool is not already set,
                        // so a running clip is not restarted each frame.
                        if (!thisGameObjectScript.anim.GetBool("isAttack"))
                        {
                            thisGameObjectScript.AnimationAttack();
                        }
                    }
                    else if (thisGameObjectScript.isIdle)
                    {
                        if (!thisGameObjectScript.anim.GetBool("isIdle"))
                        {
                            thisGameObjectScript.AnimationIdle();
                        }
                    }
                    else if (thisGameObjectScript.isMove && !thisGameObjectScript.isIdle)
                    {
                        if (!thisGameObjectScript.anim.GetBool("isMove"))
                        {
                            thisGameObjectScript.AnimationMove();
                        }
                        this.Move();
                    }
                }
               
            }
        }
        else
        {
            // At game end any attack sound is cut, then the winning side celebrates while the
            // other side idles.
            if (audioAttack.isPlaying)
            {
                audioAttack.Stop();
            }
                
             
             
            if (GamePlayManager.instance.isWin)
            {
                if (gameObject.tag == "ally")
                {
                    thisGameObjectScript.AnimationWin();
                }
                else
                {
                    thisGameObjectScript.AnimationIdle();
                }
               
            }
            else if (GamePlayManager.instance.isLose)
            {
                if (gameObject.tag == "enemy")
                {
                    thisGameObjectScript.AnimationWin();
                }
                else
                {
                    thisGameObjectScript.AnimationIdle();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing here. Subclasses supply the actual walking.
    /// </summary>
    virtual public void Move()
    {
 
    }
    
    protected void RemoveDeadEnemy()
    {
        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {
            // Drops same-side entries: an identical tag, or two tags that both contain "ally", as
            // "ally" and "allyBase" do. The i-- keeps the element that slides into slot i from
            // being skipped.
            if (gameObject.tag == lstEnemyAttacking[i].tag || (gameObject.tag.Contains("ally") && lstEnemyAttacking[i].tag.Contains("ally")))
            {
                lstEnemyAttacking.RemoveAt(i);
                i--;
            }
            
        }

        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {
            // Only units are pruned here. Bases have no CharacterStatus and stay listed.
            if (lstEnemyAttacking[i].gameObject.GetComponent<CharacterStatus>() != null)
            {
                // A unit counts as dead when it is inactive or its "than" child is hidden.
                if (!lstEnemyAttacking[i].gameObject.activeInHierarchy || !lstEnemyAttacking[i].transform.FindChild("than").gameObject.activeInHierarchy)
                {

                    if (gameObject.name.Contains("Thunder"))
                    {
                        // A Thunder unit earns 10 PK per kill, capped at the maximum: 95 with a
                        // cap of 100 becomes 105, then 100.
                        GamePlayManager.instance.fPK += 10;
                        if (GamePlayManager.instance.fPK > GamePlayManager.instance.fMaxPK)
                        {
                            GamePlayManager.instance.fPK = GamePlayManager.instance.fMaxPK;
                        }
                    }
                    else if (gameObject.name.Contains("Devil") && gameObject.tag.Contains("ally"))
                    {
                        GamePlayManager.instance.fGold += 30;
                        if (GamePlayManager.instance.fPK > GamePlayManager.instance.fMaxPK)
                        {
                            GamePlayManager.instance.fPK = GamePlayManager.instance.fMaxPK;
                        }
                    }

                    lstEnemyAttacking.RemoveAt(i);
                    i--;
                   

                }
              
            }
            
        }
       
    }

    /// <summary>
    /// Removes at most one entry per call: the first non-null, active unit whose fHP has reached
    /// zero or below.
    /// </summary>
    public void CheckEnemyDead()
    {
        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {
            if(lstEnemyAttacking[i] !=null)
            if (lstEnemyAttacking[i].activeInHierarchy && lstEnemyAttacking[i].GetComponent<CharacterStatus>() != null
                && lstEnemyAttacking[i].GetComponent<CharacterStatus>().fHP <= 0)
            {
                lstEnemyAttacking.RemoveAt(i);
                return;
            }
        }
    }

    private string GetObjectName()
    {
        // Keeps everything before the first "(", or the whole name when there is none.
        if (gameObject.name.Contains("("))
        {
            return gameObject.name.Substring(0, gameObject.name.IndexOf("("));
        }
        else
        {
            return gameObject.name;
        }
    }
}
