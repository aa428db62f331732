using UnityEngine;

/// <summary>
/// On the pause bar (ButtonPauseController.barPause). ButtonPauseController opens the bar and
/// sets Time.timeScale to 0. Resume undoes both, from Escape or from the bar's resume button.
/// </summary>
public class PauseController : MonoBehaviour {

	public void Resume () {
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}
}
