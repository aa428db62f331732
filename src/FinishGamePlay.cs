/*
 * Runs the end-of-match bar: on enable it clears the bar's "Up" animator flag, stops enemy
 * spawning through the InstanceEnemy component on instanceEnemy, and shows the black overlay. The
 * replay and quit buttons log an analytics event and, after a one-second Invoke delay, set flags
 * on the persistent GamePlayManager and reload scene 0. Replay also plays the "Up" animation first
 * and sets isReplay.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class FinishGamePlay : MonoBehaviour {
	public GameObject instanceEnemy;
	public GameObject imgBlack;
	Animator anim;

	void OnEnable() {
		// anim is cached only here, so MoveUp works only after the object has been enabled once.
		anim = this.gameObject.GetComponent<Animator> ();
		if (transform.name == "VictoryBar") {
			anim.SetBool ("Up",false);
		} else {
			anim.SetBool ("Up",false);
		}
		instanceEnemy.GetComponent<InstanceEnemy>().CancleInstanceEnemy();
		imgBlack.SetActive (true);

		// In the tutorial, the tutorial's lose step is shown as well.
		if (ObscuredPrefs.GetInt ("isTutorial") == 1) {
			TutorialController.instance.TutorialGamePlay_Lose ();
		}
	}

	public void MoveUp() {
		if (transform.name == "VictoryBar") {
			anim.SetBool ("Up",true);
		} else {
			anim.SetBool ("Up",true);
		}
	}

	public void ReplayThisMap() {
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Replay when lose");

		if (ObscuredPrefs.GetInt ("isTutorial") == 1) {
			// During the tutorial, replay stops after the analytics event: no animation and no
			// reload.
			return;
		}

		MoveUp ();
		Invoke ("DelayReplayThisMap",1f);
	}

	public void QuitThisMap() {
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Quit when lose");

		if (ObscuredPrefs.GetInt ("isTutorial") == 1) {
			TutorialController.instance.DisableFinger ();
		}
		Invoke ("DelayQuit",1f);
	}

	void DelayReplayThisMap() {
		GamePlayManager.instance.isReplay = true;
		GamePlayManager.instance.isJustOpen = false;
		Application.LoadLevel (0);
		this.gameObject.SetActive (false);
	}

	void DelayQuit() {
		GamePlayManager.instance.isJustOpen = false;
		Application.LoadLevel (0);
		this.gameObject.SetActive (false);
	}

	void ShowInterAds() {
		if (ObscuredPrefs.GetInt ("isTutorial") == 0 && ObscuredPrefs.GetInt ("RemoveAds") == 0) {
			AndroidAdMobController.instance.ShowInterstitialAd();
		}
	}
}
