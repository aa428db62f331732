/*
 * Drives a character's animation from whether it is bought. Enabling resets it to unbought and
 * idle. ChangeStatusCharacter then either shows idle or starts a repeating cycle of move, attack
 * and win. Each Animation method sets exactly one of five animator bools true and the others
 * false.
 */
using UnityEngine;

public class CharacterAnimationController : MonoBehaviour {
    public bool isBought;
    Animator anim;
    int count;
    void OnEnable()
    {
        anim = gameObject.GetComponent<Animator>();
        count = 0;
        // isBought is cleared on every enable, so a caller must set it true and call
        // ChangeStatusCharacter again to restart the cycle.
        isBought = false;
        ChangeStatusCharacter();
    }
    public void ChangeStatusCharacter()
    {
        // A running cycle is stopped first, so calls don't stack cycles and idle stays idle.
        CancelInvoke("ChangeAnimation");
        if(isBought)
        {
            // The first ChangeAnimation runs at once (delay 0) and then every 5 seconds.
            InvokeRepeating("ChangeAnimation", 0, 5f);
        }else
        {
            AnimationIdle();
        }
    }
    void ChangeAnimation()
    {
        // count wraps at 3, so successive calls go 0 move, 1 attack, 2 win, then back to move.
        // After win, count becomes 3 and the next call resets it to 0.
        if (count == 3) { count = 0; }
        if(count == 0)
        {
            AnimationMove();
        }else if( count ==1)
        {
            AnimationAttack();
        }
        else
        {
            AnimationWin();
        }
        count++;
    }
    void AnimationMove()
    {
        anim.SetBool("isAttack", false);
        anim.SetBool("isMove", true);
        anim.SetBool("isIdle", false);
        anim.SetBool("isDead", false);
        anim.SetBool("isWin", false);
    }
    void AnimationAttack()
    {
        anim.SetBool("isAttack", true);
        anim.SetBool("isMove", false);
        anim.SetBool("isIdle", false);
        anim.SetBool("isDead", false);
        anim.SetBool("isWin", false);
    }
    void AnimationWin()
    {
        anim.SetBool("isAttack", false);
        anim.SetBool("isMove", false);
        anim.SetBool("isIdle", false);
        anim.SetBool("isDead", false);
        anim.SetBool("isWin", true);
    }
    public void AnimationIdle()
    {
        anim.SetBool("isAttack", false);
        anim.SetBool("isMove", false);
        anim.SetBool("isIdle", true);
        anim.SetBool("isDead", false);
        anim.SetBool("isWin", false);
    }
    public void Attack()
    {

    }
    public void CheckEnemyDead()
    {
    }
    public void Dead()
    {
    }
}
