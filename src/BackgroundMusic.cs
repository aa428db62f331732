/*
 * Plays the object's AudioSource on enable when the "Music" flag in the saved "Setting" JSON is
 * true. A UI action can toggle it, but it will not restart once GamePlayManager reports a win or a
 * loss.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BackgroundMusic : MonoBehaviour
{
    private AudioSource bgMusic;
    private JSONObject jsonSettingInfo;
    public bool music;

    /// <summary>
    /// Placeholder unit id; nothing reads it.
    /// </summary>
    string inters = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    void Awake()
    {
        if (ObscuredPrefs.GetInt("isTutorial") == 0 && ObscuredPrefs.GetInt("RemoveAds") == 0)
        {
        }
    }

    void OnEnable()
    {
        bgMusic = base.gameObject.GetComponent<AudioSource>();

        jsonSettingInfo = new JSONObject(ObscuredPrefs.GetString("Setting"), false);
        music = jsonSettingInfo["Music"].b;
        if (music == true)
        {
            bgMusic.Play();
        }
    }

    public void OnOffBackgroundMusic()
    {
        // A playing track always stops. A silent one starts only while the round is neither won
        // nor lost.
        if (bgMusic.isPlaying)
            bgMusic.Stop();
        else
            if (GamePlayManager.instance.isWin == false && GamePlayManager.instance.isLose == false)
            {
                bgMusic.Play();
            }
    }
}
