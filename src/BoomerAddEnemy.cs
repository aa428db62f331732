/*
 * Sits on a range child of a boomer unit and adds opposing units and bases that enter that range
 * to the parent's BoomerController target list, without duplicates. The child's own tag picks the
 * side, and nothing is added while the parent is tagged "abc", untagged or not yet landed.
 */
using UnityEngine;

public class BoomerAddEnemy : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        if (transform.parent.gameObject.tag == "abc" ||transform.parent.gameObject.tag == "Untagged")
        {
            return;
        }
        if (!transform.parent.gameObject.GetComponent<CharacterStatus>().isLanded)
        {
            return;
        }
        if ((col.gameObject.tag == "enemy" && gameObject.tag == "allyRange")
                || (col.gameObject.tag == "ally" && gameObject.tag == "enemyRange")
                || (col.gameObject.tag == "allyBase" && gameObject.tag == "enemyRange")
                || (col.gameObject.tag == "enemyBase" && gameObject.tag == "allyRange"))
        {
            
                if (!transform.parent.GetComponent<BoomerController>().lstEnemyAttacking.Contains(col.gameObject))
                {
                    transform.parent.GetComponent<BoomerController>().lstEnemyAttacking.Add(col.gameObject);
                }

        }
    }
}
