/*
 * Drives a slow melee unit that walks sideways, collects opposing units and bases that touch its
 * body into a shared target list, and strikes one of them per attack-frame event. The trigger
 * handlers fill and trim lstEnemyAttacking and set isAttack, the inherited Update loop plays the
 * attack animation while that flag holds, and Attack spends the list. When Attack finds nothing
 * live to hit, it clears the list and hands control back to the move animation.
 */
using UnityEngine;


public class ArmorSkeletonController : CharacterControllerManager
{

    public override void Move()
    {
        // Moves at a fifth of fSpeed, or 0.15 of it when slowed: with fSpeed 10 that is 2 units
        // per second, or 1.5.
        if (thisGameObjectScript.isSlowed)
        {
            thisGameObjectTransform.Translate(Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
        }
        else
        {
            thisGameObjectTransform.Translate(Vector3.right * fSpeed * 0.2f * Time.deltaTime);
        }
    }


    /// <summary>
    /// Called by an animation event on the attack frame.
    /// </summary>
    private void Attack()
    {
       

        // Units are searched before bases, so a live unit in the list is always struck in
        // preference to a base. Only the first live match takes damage per swing.
        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {

            if (lstEnemyAttacking[i].gameObject.activeInHierarchy && lstEnemyAttacking[i].GetComponent<CharacterStatus>() != null)
            {
                lstEnemyAttacking[i].GetComponent<CharacterStatus>().TakeDame(fDame);
                // The attack sound follows the global sound switch and is cut off if sound was
                // turned off mid-play.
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
        for (int i = 0; i < lstEnemyAttacking.Count; i++)
        {

                // A base is recognised by a BaseStatus on the touched collider's parent, and this
                // unit's height is passed along with the damage.
                if (lstEnemyAttacking[i].gameObject.activeInHierarchy  && lstEnemyAttacking[i].transform.parent.gameObject.GetComponent<BaseStatus>() != null)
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
        // Reached only when no entry is live, so the unit stops attacking and resumes walking.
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
            // The "range" child's tag decides the side: allyRange engages enemy units and the
            // enemy base, enemyRange engages ally units and the ally base.
            if ((col.gameObject.tag == "enemy" && transform.FindChild("range").gameObject.tag == "allyRange")
                || (col.gameObject.tag == "ally" && transform.FindChild("range").gameObject.tag == "enemyRange")
                || (col.gameObject.tag == "allyBase" && transform.FindChild("range").gameObject.tag == "enemyRange")
                || (col.gameObject.tag == "enemyBase" && transform.FindChild("range").gameObject.tag == "allyRange"))
            {

                thisGameObjectScript.isAttack = true;
                if (!lstEnemyAttacking.Contains(col.gameObject))
                {
                    lstEnemyAttacking.Add(col.gameObject);
                }

            }
        }
        // This check sits outside the landed test, so skill damage from "varus" reaches enemies
        // even before they land.
        if (col.gameObject.tag == "varus" && gameObject.tag == "enemy")
        {
            gameObject.GetComponent<CharacterStatus>().TakeDame(col.gameObject.GetComponent<DameOfSkill>().Dame);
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


            // Only units are handled on exit, so a base stays in the list once it has been
            // entered.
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
                // Attacking continues while any remaining entry is still active.
                for (int i = 0; i < lstEnemyAttacking.Count; i++)
                {
                    if (lstEnemyAttacking[i].gameObject.activeInHierarchy)
                    {
                        return;
                    }

                }
                thisGameObjectScript.isAttack = false;

            }
        }
    }

}
