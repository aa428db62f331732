/*
 * Placed on a child of a unit, it applies skill-effect colliders to the parent's CharacterStatus
 * according to the parent's side. Enemies take hypnosis, hold (damage plus a 3-second stun), slow
 * and thunder damage, while allies take healing or a fixed 400 damage from Meteors. Thunder
 * repeats through OnTriggerStay2D, paced by timeHit.
 */
using UnityEngine;

public class CharacterDetectSkill : MonoBehaviour
{
    private float timeHit;
    Transform thisTransform;
	void Start ()
	{

	}

    void OnTriggerEnter2D(Collider2D col)
    {
        // A parent tagged "abc" or left untagged ignores skills on entry.
        if (transform.parent.gameObject.tag == "abc" || transform.parent.gameObject.tag == "Untagged")
        {
            return;
        }
        if (col.gameObject.tag == "hypnosis" && transform.parent.gameObject.tag == "enemy")
        {
            transform.parent.gameObject.GetComponent<CharacterStatus>().hypnosis();
        }
        if (col.gameObject.tag == "hold" && transform.parent.gameObject.tag == "enemy")
        {
            transform.parent.gameObject.GetComponent<CharacterStatus>().TakeDame(col.gameObject.GetComponent<DameOfSkill>().Dame);
            transform.parent.gameObject.GetComponent<CharacterStatus>().Stuned(3);
        }
        if (col.gameObject.tag == "slow" && transform.parent.gameObject.tag == "enemy")
        {
            transform.parent.gameObject.GetComponent<CharacterStatus>().Slowed(5);
        }
        if (col.gameObject.tag == "healing" && transform.parent.gameObject.tag == "ally")
        {
            transform.parent.gameObject.GetComponent<CharacterStatus>().Healing(col.gameObject.GetComponent<DameOfSkill>().Dame);
        }
        if (col.gameObject.tag == "Meteors" && transform.parent.gameObject.tag == "ally")
        {
            transform.parent.gameObject.GetComponent<CharacterStatus>().TakeDame(400);
        }
        if (col.gameObject.tag == "thunder" && transform.parent.gameObject.tag == "enemy")
        {
            // Recording the entry time arms the repeat ticks in OnTriggerStay2D, which need a
            // nonzero timeHit.
            timeHit = Time.time;
            transform.parent.gameObject.GetComponent<CharacterStatus>().TakeDame(col.gameObject.GetComponent<DameOfSkill>().Dame);
        }


    }
    /// <summary>
    /// The timeHit != Time.time test blocks a second hit in the frame of entry. Entry at 2.0 s
    /// gives further hits at about 2.5 s, 3.0 s and onward while the enemy stays inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        // A repeat tick lands every half second while the enemy stays in the zone, timed from the
        // last hit.
        if (col.gameObject.tag == "thunder" && transform.parent.gameObject.tag == "enemy"
            && timeHit != 0 && timeHit != Time.time && Time.time - timeHit >= 0.5f)
        {
            timeHit = Time.time;
            transform.parent.gameObject.GetComponent<CharacterStatus>().TakeDame(col.gameObject.GetComponent<DameOfSkill>().Dame);
        }
    }
}
