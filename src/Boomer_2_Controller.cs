/*
 * Sensor child of a boomer that reacts to opposing units and bases by side, judged from the
 * parent's tag. On a match it starts the parent's attack animation and sets isFaster, which
 * BoomerController.Move turns into a faster run.
 */
using UnityEngine;

public class Boomer_2_Controller : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        if (transform.parent.gameObject.tag == "abc" || transform.parent.gameObject.tag == "Untagged")
        {
            return;
        }
        if ((col.gameObject.tag == "enemy" && transform.parent.tag == "ally")
                || (col.gameObject.tag == "ally" && transform.parent.tag == "enemy")
                || (col.gameObject.tag == "allyBase" && transform.parent.tag == "enemy")
                || (col.gameObject.tag == "enemyBase" && transform.parent.tag == "ally"))
        {

            transform.parent.gameObject.GetComponent<CharacterStatus>().AnimationAttack();
            transform.parent.gameObject.GetComponent<BoomerController>().isFaster = true;
             

        }
    }
}
