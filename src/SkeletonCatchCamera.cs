/*
 * When this object comes into a camera's view while the saved Tutorial value is 10, it advances
 * the tutorial after half a second.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkeletonCatchCamera : MonoBehaviour
{

	void OnBecameVisible ()
	{
		if (ObscuredPrefs.GetInt ("Tutorial") == 10)
			StartCoroutine (Delay ());
	}

	IEnumerator Delay ()
	{
		yield return new WaitForSeconds (0.5f);
		TutorialController.instance.TutorialGamePlay_3 ();
	}
}
