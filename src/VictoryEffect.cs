using UnityEngine;

/// <summary>
/// On the victory bar that BaseStatus links as effectVictory, the "VictoryBar" panel with
/// FinishGamePlay. isAppear turns true the first time the bar is shown. After that, another
/// DelayVictory run from a later hit on the fallen base skips the blow-up and does not show the
/// bar again.
/// </summary>
public class VictoryEffect : MonoBehaviour {
	public bool isAppear;

	void OnEnable () {
		isAppear = true;
	}
}
