using UnityEngine;

/// <summary>
/// Battle clock on the object BaseStatus links as timer. fStartTime starts at 180 s (three
/// minutes) when the battle scene loads and counts down with game time, so at a win it holds the
/// time left. BaseStatus reads 120 or more as a win within 1 minute, 90 within 1.5, 60 within 2
/// and 30 within 2.5. Time.deltaTime is scaled, so a pause stops the clock.
/// </summary>
public class Timer : MonoBehaviour {
	public float fStartTime = 180f;

	void Update () {
		fStartTime -= Time.deltaTime;
	}
}
