/*
 * Offers a public method that deactivates this component's own GameObject.
 */
using UnityEngine;

public class EffectiveController : MonoBehaviour {
	public void DisableWhenDone()
	{
		gameObject.SetActive (false);
	}
  
}
