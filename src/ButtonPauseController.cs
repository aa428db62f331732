/*
 * Escape toggles pause. If the pause bar is hidden, EnablePauseBar freezes time and shows it;
 * otherwise the bar's PauseController resumes.
 */
using UnityEngine;

public class ButtonPauseController : MonoBehaviour {
    public GameObject barPause;
    private PauseController pauseScript;

    private void Start()
    {
        pauseScript = barPause.GetComponent<PauseController>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!barPause.activeInHierarchy)
            {
                EnablePauseBar();
            }
            else
            {
                pauseScript.Resume();
            }
        }
    }

    public void EnablePauseBar()
    {
        // Pause is refused once the game is won or lost.
        if (GamePlayManager.instance.isWin || GamePlayManager.instance.isLose)
        {
            return;
        }
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Pause Game");
        Time.timeScale = 0;
        barPause.SetActive(true);
    }
}
