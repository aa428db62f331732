/*
 * Drives a melee unit that can slow what it hits: it walks sideways, gathers opposing units and
 * bases into the shared target list, and on each attack-frame event damages the first live entry,
 * whether unit or base. Its own BoxCollider2D is switched off on enable, turned on when a target
 * enters, and turned off again once no active target remains. Speed and damage come from the
 * CharacterStatus component rather than the user JSON, and the inherited Update loop turns
 * isAttack into the attack animation.
 */
using UnityEngine;
using System.Collections.Generic;


public class AssassinController : CharacterControllerManager
{
    public string strTagMustBe;
	/// <summary>
	/// Resets the target list on every enable, so no stale targets carry over between activations.
	/// </summary>
	void OnEnable(){
		this.hasEnemy = false;
        this.lstEnemyAttacking = new List<GameObject>();
         fSpeed = gameObject.GetComponent<CharacterStatus>().fSpeed; 
        fDame = gameObject.GetComponent<CharacterStatus>().fDame; 


        // The body collider starts off and is only enabled while something is in range.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }
    public override void Move()
    {
        
         
        if (thisGameObjectScript.isSlowed)
        {
            // A fifth of fSpeed per second normally, 0.75 of that when slowed.
            thisGameObjectTransform.Translate(Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
        }
        else
        {
            thisGameObjectTransform.Translate(Vector3.right * fSpeed * 0.2f * Time.deltaTime);
        }
    }


    private void Attack()
    {
       

        // Each entry is tested as a unit and then as a base before moving on, so the earliest live
        // entry in list order is hit, whichever kind it is.
        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {

            if (lstEnemyAttacking[i].gameObject.activeInHierarchy && lstEnemyAttacking[i].gameObject.GetComponent<CharacterStatus>() != null)
            {
                // The integer form of Random.Range excludes the upper bound, giving 1 to 99. With
                // fSlowPercent 30, rolls 1 to 29 slow the target for 5, which is 29 of 99
                // outcomes.
                int percent = Random.Range(1, 100);
                if (percent < thisGameObjectScript.fSlowPercent)
                {
                    lstEnemyAttacking[i].GetComponent<CharacterStatus>().Slowed(5);
                }

                lstEnemyAttacking[i].GetComponent<CharacterStatus>().TakeDame(fDame);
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
            else if (lstEnemyAttacking[i].gameObject.activeInHierarchy && lstEnemyAttacking[i].transform.parent.gameObject.GetComponent<BaseStatus>() != null)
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
        

        // Nothing live was found, so the unit drops its targets and goes back to walking.
        lstEnemyAttacking.Clear();
        thisGameObjectScript.isAttack = false;
        thisGameObjectScript.AnimationMove();
    }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        // Objects tagged "abc" or left untagged take no part in combat.
        if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
        {
            return;
        }
        if (thisGameObjectScript.isLanded)
        {


            if (col.gameObject.tag == "stun" && gameObject.tag == "enemy")
            {
                thisGameObjectScript.Stuned(5);
            }
            // The side comes from the "range" child's tag: allyRange engages enemies and the enemy
            // base, enemyRange engages allies and the ally base.
            if ((col.gameObject.tag == "enemy" && transform.FindChild("range").gameObject.tag == "allyRange")
                || (col.gameObject.tag == "ally" && transform.FindChild("range").gameObject.tag == "enemyRange")
                || (col.gameObject.tag == "allyBase" && transform.FindChild("range").gameObject.tag == "enemyRange")
                || (col.gameObject.tag == "enemyBase" && transform.FindChild("range").gameObject.tag == "allyRange"))
            {

                thisGameObjectScript.isAttack = true;
                // Turned on together with isAttack, and paired with the disable in
                // OnTriggerExit2D.
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
                if (!lstEnemyAttacking.Contains(col.gameObject))
                {
                    lstEnemyAttacking.Add(col.gameObject);
                }

            }
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
        {
            return;
        }
        if (thisGameObjectScript.isLanded)
        {


            // Bases are not matched here, so leaving a base neither removes it nor ends the
            // attack.
            if ((col.gameObject.tag == "enemy" && transform.FindChild("range").gameObject.tag == "allyRange")
                || (col.gameObject.tag == "ally" && transform.FindChild("range").gameObject.tag == "enemyRange"))
            {

                for (int i = 0; i < lstEnemyAttacking.Count; i++)
                {
                    if (lstEnemyAttacking[i].gameObject == col.gameObject)
                    {
                        lstEnemyAttacking.RemoveAt(i);
                        break;
                    }
                }
                // Any still-active entry keeps the attack, and the collider, going.
                for (int i = 0; i < lstEnemyAttacking.Count; i++)
                {
                    if (lstEnemyAttacking[i].gameObject.activeInHierarchy)
                    {
                        return;
                    }

                }
                thisGameObjectScript.isAttack = false;
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
    

}
