/*
 * Plays the title music and button sounds, and keeps the music and sound switches in a JSON string
 * stored under "Setting" in ObscuredPrefs. Start writes default settings when none exist, parses
 * them once and applies the music flag. The switches then edit that parsed object, save it whole
 * and copy the value to GamePlayManager, whose isOnSound gates every effect sound.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SoundController : MonoBehaviour {
	
	public AudioClip Button_1;
	public AudioClip Button_2;
	public AudioClip upgrade;

	AudioSource[] arrAudio;
	AudioSource audioTitle;

	JSONObject jsonSetting;
	bool isOnMusic;

	void Start () {
		// The object needs at least two AudioSource components: index 1 plays the title music and
		// index 0 plays effects.
		arrAudio = GetComponents<AudioSource> ();
		audioTitle = arrAudio [1];
		if(ObscuredPrefs.HasKey("Setting") == false){
			ObscuredPrefs.SetString ("Setting", CreateSettingInfo ().ToString());
		}
		// Parsed once here, and SaveSetting edits this copy, so Start must run before any switch
		// is used.
		jsonSetting = new JSONObject(ObscuredPrefs.GetString ("Setting"), false);
		isOnMusic = jsonSetting ["Music"].b;
		OnOffMusic (isOnMusic);
	}
	public void OnOffMusic(bool Music){
		if (Music == true) {
			// The isPlaying checks keep a repeated call from restarting or re-stopping the track.
			if (audioTitle.isPlaying == false) {
				audioTitle.Play();
			}
		} else {
			if (audioTitle.isPlaying == true) {
				audioTitle.Stop();
			}
		}
		SaveSetting ("Music", Music);
		if (GamePlayManager.instance != null) {
			GamePlayManager.instance.isOnMusic = Music;
		}
	}
	/// <summary>
	/// The settings bar's sound switch. Both switches keep the choice in "Setting" and in
	/// GamePlayManager, whose SaveInfo writes "Setting" again from its flags.
	/// </summary>
	public void OnOffSound(bool Sound){
		SaveSetting ("Sound", Sound);
		if (GamePlayManager.instance != null) {
			GamePlayManager.instance.isOnSound = Sound;
		}
	}
	void SaveSetting(string key, bool value){
		// The key is removed first so it holds only the new value before the whole object is
		// saved.
		jsonSetting.RemoveField (key);
		jsonSetting.AddField (key, value);
		ObscuredPrefs.SetString ("Setting", jsonSetting.ToString ());
	}
	public void PlayButton_1(){
		// GamePlayManager.instance must exist here, since isOnSound is read from it without a null
		// check.
		if (GamePlayManager.instance.isOnSound == true) {
			GetComponents<AudioSource>() [0].clip = Button_1;
			GetComponents<AudioSource>() [0].Play ();
		}
	}
	public void PlayButton_2(){
		if (GamePlayManager.instance.isOnSound == true) {
			GetComponents<AudioSource>() [0].clip = Button_2;
			GetComponents<AudioSource>() [0].Play ();
		}
	}
	public void PlayUpgradeSound(){
		if (GamePlayManager.instance.isOnSound == true) {
			GetComponents<AudioSource>() [0].clip = upgrade;
			GetComponents<AudioSource>() [0].Play ();
		}
	}
	JSONObject CreateSettingInfo(){
		JSONObject settingInfo = new JSONObject ();
		settingInfo.AddField ("Music", true);
		settingInfo.AddField ("Sound", true);
		settingInfo.AddField ("Vibration", true);
		return settingInfo;
	}
}
