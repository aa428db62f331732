/*
 * Shows the object, then hides it 1.5 seconds later. Each new call restarts the timer.
 */
using System.Collections;
using UnityEngine;

public class EnableParticleController : MonoBehaviour {

    public void EnableGameobject()
    {
        this.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(DisableGameobject());
    }

    IEnumerator DisableGameobject()
    {
        yield return new WaitForSeconds(1.5f);
        this.gameObject.SetActive(false);
    }

}
