/*
 * Drives a suicide unit that walks toward the opposing side, can be sped up by a sensor child, and
 * dies on contact. A target entering its range child joins lstEnemyAttacking and starts the death
 * animation. Attack, fired from an animation event, damages every live unit in the list, or the
 * first live base if no unit was hit. OnEnable restores the normal pace and shows the "than"
 * child, which RemoveDeadEnemy treats as the sign of a live unit.
 */
using UnityEngine;
using System.Collections.Generic;


public class BoomerController : CharacterControllerManager
{
    private Transform childHealth;
    public bool isFaster;
    void OnEnable()
    {
        this.hasEnemy = false;
        this.lstEnemyAttacking = new List<GameObject>();

        // Stats are reloaded from the per-soldier JSON on each enable.
        fSpeed = jsonThisSoldierInfo["Speed"].f;
        fDame = jsonThisSoldierInfo["Dame"].f;
        isFaster = false;
        gameObject.transform.FindChild("than").gameObject.SetActive(true);
        // The health bar is cached here so Attack can hide it when the blast happens.
        childHealth = thisGameObjectTransform.FindChild("health bar_0");
        
    }
    
    public override void Move()
    {
        

        // A slow takes precedence over the speed-up. Sped up, the unit moves at half of fSpeed,
        // 2.5 times the normal fifth, and its animator runs 1.25 times faster.
        if (thisGameObjectScript.isSlowed)
        {
            thisGameObjectTransform.Translate(Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
        }
        else if (isFaster)
        {
            thisGameObjectTransform.Translate(Vector3.right * fSpeed * 0.5f * Time.deltaTime);
            thisGameObjectScript.anim.speed = 1.25f;
        }
        else
        {
            thisGameObjectTransform.Translate(Vector3.right * fSpeed * 0.2f * Time.deltaTime);
        }
    }
    
    private void Attack()
    {
        bool isDameEnemy = false;
        Debug.Log(lstEnemyAttacking.Count);
        childHealth.gameObject.SetActive(false);
        // Unlike the single-target attackers, every active unit in the list takes damage, so one
        // blast can hit a whole group.
        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {
            if (lstEnemyAttacking[i].gameObject.activeInHierarchy && lstEnemyAttacking[i].GetComponent<CharacterStatus>() != null)
            {
                lstEnemyAttacking[i].GetComponent<CharacterStatus>().TakeDame(fDame);
                if (GamePlayManager.instance.isOnSound)
                {
                    audioAttack.Play();
                }
                else if (audioAttack.isPlaying)
                {
                    audioAttack.Stop();
                }
                isDameEnemy = true;
            }
        }
        // Bases are only damaged when no unit was, and then only the first live base in the list.
        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {
            if(!isDameEnemy)
            {
                if (lstEnemyAttacking[i].gameObject.activeInHierarchy && lstEnemyAttacking[i].transform.parent.gameObject.GetComponent<BaseStatus>() != null)
                {
                    lstEnemyAttacking[i].transform.parent.gameObject.GetComponent<BaseStatus>().TakeDame(fDame, transform.position.y);
                    if (GamePlayManager.instance.isOnSound)
                    {
                        audioAttack.Play();
                    }
                    else if (audioAttack.isPlaying)
                    {
                        audioAttack.Stop();
                    }
                    return;
                }
            }
        }
       
    }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
        {
            return;
        }
        // Nothing reacts before the unit has landed.
        if (!thisGameObjectScript.isLanded)
        {
            return;
        }

        if (col.gameObject.tag == "stun" && gameObject.tag == "enemy")
        {
            thisGameObjectScript.Stuned(5);
        }
        // Uses the range child cached in Awake. allyRange matches enemies and the enemy base,
        // enemyRange matches allies and the ally base.
        if ((col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange")
                || (col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange") 
                || (col.gameObject.tag == "allyBase" && childRange.gameObject.tag == "enemyRange")
                || (col.gameObject.tag == "enemyBase" && childRange.gameObject.tag == "allyRange"))
        { 
                if (!lstEnemyAttacking.Contains(col.gameObject))
                {
                    lstEnemyAttacking.Add(col.gameObject);
                }
           
                // Contact alone kills the unit: it switches to the death animation and is flagged
                // dead instead of starting a normal attack.
                thisGameObjectScript.AnimationDead();
                thisGameObjectScript.isDead = true;     
        }
        // Skill damage from "varus" applies to enemy boomers whenever they are landed.
        if (col.gameObject.tag == "varus" && gameObject.tag == "enemy")
        {
            gameObject.GetComponent<CharacterStatus>().TakeDame(col.gameObject.GetComponent<DameOfSkill>().Dame);
        }
    }


}
