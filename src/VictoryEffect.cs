using UnityEngine;

/// <summary>
/// On the victory bar that BaseStatus links as effectVictory, the "VictoryBar" panel with
/// FinishGamePlay. isAppear turns true the first time the bar is shown, which BaseStatus's
/// victory check reads.
/// </summary>
public class VictoryEffect : MonoBehaviour {
	public bool isAppear;

	void OnEnable () {
		isAppear = true;
	}
}
