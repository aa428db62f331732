/*
 * Runs a timed enemy spawner for one battle map, with three lanes. On enable it turns the Bot, Mid
 * and Top marker objects into three spawn points and picks a map's schedule from
 * GamePlayManager.mapNumber. It then queues one delayed InstanceEnemys call per scheduled time,
 * and each call uses the next prefab index in the order the calls fire. A separate InstanceBoomer
 * path queues burst spawns on all three lanes and briefly sets the manager's isMoveRight flag.
 * Every spawned object gets tags and lane sorting, and is added to the manager's enemy list and
 * the minimap.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
public class InstanceEnemy : MonoBehaviour
{
		/// <summary>
		/// Delays in seconds, counted from OnEnable, at which InstanceEnemys is queued; equal
		/// values queue several spawns for the same moment.
		/// </summary>
		private float[] Times;
		/// <summary>
		/// Spawn points ordered Bot, Mid, Top, so the random index 0, 1 or 2 in InstanceEnemys maps
		/// to those lanes in that order.
		/// </summary>
		private Vector3[] position;
		/// <summary>
		/// Indices into GamePlayManager.arrCharacters, consumed one per regular spawn; it needs at
		/// least as many entries as Times has.
		/// </summary>
		private int[] index;
		/// <summary>
		/// Lane spawn points, kept separately so InstanceEnemys can find which lane a random point
		/// belongs to and the boomer spawns can target each lane directly.
		/// </summary>
		private Vector3 T, M, B;
		/// <summary>
		/// Counts regular spawns since the last enable and selects the next entry of index.
		/// </summary>
		private int count = 0;
		/// <summary>
		/// Becomes true after the first regular spawn shows its lane's image, so at most one lane
		/// image is switched on per enable.
		/// </summary>
		private bool isFirstEnemyAppear = false;
		/// <summary>
		/// Set by InstanceBoomer and cleared on enable; nothing in this class reads it.
		/// </summary>
		public bool isCallBoomer;
		/// <summary>
		/// Scene references set in the inspector: the pos objects mark the lanes, and the img
		/// objects are shown for the first enemy's lane.
		/// </summary>
		public GameObject imgBot, imgMid, imgTop, posTop, posMid, posBot;
		void OnEnable ()
		{
				// Each spawn point sits 3 units right of and 0.3 below its marker, with z forced
				// to 0; a marker at (10, 2, 5) gives (13, 1.7, 0).
				B = new Vector3 (posBot.transform.position.x + 3, posBot.transform.position.y - 0.3f, 0);
				M = new Vector3 (posMid.transform.position.x + 3, posMid.transform.position.y - 0.3f, 0);
				T = new Vector3 (posTop.transform.position.x + 3, posTop.transform.position.y - 0.3f, 0);
				position = new Vector3[]{B, M, T};
				// RunMap has to run before DelayInstanceEnemy, because DelayInstanceEnemy reads
				// Times to queue the calls.
				RunMap (GamePlayManager.instance.mapNumber);
				// The counters are reset on every enable, so a re-enabled spawner starts its
				// schedule again from the first index.
				count = 0;
				isCallBoomer = false;
				isFirstEnemyAppear = false;
				DelayInstanceEnemy ();
		}

		/// <summary>
		/// Assigns Times and index for map values 1 through 30 only. Pairs are matched by firing
		/// order, not by position in the arrays. For map 1, the first call at 20 seconds takes
		/// index 11 and the second at 25 takes 12.
		/// </summary>
		void RunMap (float mapNumber)
		{
				if (mapNumber == 1) {
						Times = new float[]{20, 25, 30, 40, 45, 50, 70, 80, 90, 100, 120, 145};
						index = new int[]{11, 12, 11, 12, 12, 11, 12, 12, 11, 12, 11, 11};

				} else if (mapNumber == 2) {
						Times = new float[]{20, 25, 35, 40, 48, 60, 75, 90, 100, 130, 150, 160};
						index = new int[]{11, 12, 14, 12, 11, 14, 12, 11, 14, 12, 14, 11};

				} else if (mapNumber == 3) {
						Times = new float[]{17, 25, 35, 40, 45, 50, 60, 70, 75, 95, 105, 110, 120, 130, 150};
						index = new int[]{11, 14, 12, 11, 12, 14, 14, 12, 14, 11, 12, 14, 14, 13, 12};

				} else if (mapNumber == 4) {
						Times = new float[]{15, 20, 30, 35, 50, 60, 65, 70, 75, 85, 90, 100, 110, 115, 120, 130, 150};
						index = new int[]{12, 11, 13, 11, 13, 11, 11, 12, 11, 12, 14, 11, 12, 13, 11, 12, 12};

				} else if (mapNumber == 5) {
						Times = new float[]{19, 25, 30, 40, 45, 55, 60, 70, 75, 80, 90, 100, 110, 115, 120, 125, 130, 140};
						index = new int[]{14, 13, 12, 11, 12, 13, 11, 12, 11, 11, 11, 13, 14, 14, 12, 12, 12, 13};

				} else if (mapNumber == 6) {
						Times = new float[]{20, 25, 40, 50, 60, 70, 85, 95, 110, 120, 130, 135, 140, 150, 160};
						index = new int[]{14, 14, 13, 12, 12, 11, 12, 12, 15, 14, 13, 13, 15, 13, 12};

				} else if (mapNumber == 7) {
						Times = new float[]{17, 25, 40, 50, 60, 70, 90, 100, 115, 120, 125, 140, 150, 160, 165};
						index = new int[]{14, 11, 12, 14, 13, 15, 15, 14, 12, 13, 14, 15, 12, 12, 12};

				} else if (mapNumber == 8) {
						Times = new float[]{17, 20, 30, 40, 60, 80, 90, 100, 110, 120, 130, 135, 140, 160, 165};
						index = new int[]{15, 14, 12, 12, 12, 12, 14, 13, 15, 15, 12, 12, 13, 14, 14};

				} else if (mapNumber == 9) {
						Times = new float[]{15, 20, 25, 30, 40, 55, 60, 70, 75, 80, 85, 90, 100, 110, 120, 140, 150};
						index = new int[]{16, 16, 14, 11, 11, 12, 12, 13, 16, 16, 12, 12, 14, 14, 16, 12, 12};

				} else if (mapNumber == 10) {
						Times = new float[]{17, 22, 25, 35, 50, 55, 60, 80, 90, 100, 105, 110, 120, 130, 140, 145, 150, 160};
						index = new int[]{12, 12, 15, 15, 12, 13, 16, 12, 16, 14, 13, 16, 12, 14, 14, 15, 13, 12};

				} else if (mapNumber == 11) {
						// Two entries at 80 seconds queue two spawns for the same moment; each
						// spawn takes the next index in turn.
						Times = new float[]{15, 20, 30, 40, 60, 80, 80, 100, 110, 115, 120, 130, 145, 150, 160};
						index = new int[]{11, 11, 13, 13, 11, 12, 16, 15, 11, 11, 14, 15, 16, 16, 13};
				} else if (mapNumber == 12) {
						Times = new float[]{20, 25, 30, 35, 40, 50, 60, 70, 80, 90, 110, 120, 130, 150, 160};
						index = new int[]{16, 16, 16, 17, 12, 12, 12, 12, 14, 13, 17, 17, 16, 14, 15};
				} else if (mapNumber == 13) {
						Times = new float[]{20, 30, 40, 60, 70, 80, 90, 100, 110, 120, 130, 140, 145, 150, 160};
						index = new int[]{17, 14, 14, 17, 15, 12, 17, 15, 14, 13, 17, 12, 11, 17, 17};
				} else if (mapNumber == 14) {
						Times = new float[]{20, 30, 40, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160, 165};
						index = new int[]{14, 14, 12, 17, 16, 14, 12, 12, 17, 15, 15, 11, 12, 14, 13};
				} else if (mapNumber == 15) {
						Times = new float[]{20, 30, 35, 40, 55, 60, 70, 80, 85, 90, 100, 110, 115, 120, 130, 140, 145, 150, 160, 165};
						index = new int[]{14, 14, 14, 18, 18, 18, 11, 12, 11, 14, 11, 11, 12, 18, 13, 18, 12, 18, 14, 11};
				} else if (mapNumber == 16) {
						Times = new float[]{15, 20, 30, 40, 60, 70, 80, 90, 100, 100, 110, 120, 125, 130, 140, 145, 150, 160, 165, 165};
						index = new int[]{11, 12, 17, 18, 13, 14, 11, 14, 16, 15, 16, 11, 12, 15, 15, 11, 13, 11, 13, 11};
				} else if (mapNumber == 17) {
						Times = new float[]{15, 20, 30, 35, 40, 55, 60, 65, 70, 73, 80, 85, 90, 100, 100, 110, 120, 125, 130, 140, 145, 150, 160, 165, 165};
						index = new int[]{12, 12, 17, 11, 19, 15, 11, 14, 11, 13, 18, 11, 11, 12, 14, 18, 11, 13, 11, 18, 11, 13, 13, 13, 13};
				} else if (mapNumber == 18) {
						Times = new float[]{15, 20, 30, 35, 40, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 125, 130, 140, 145, 150, 160, 165, 165};
						index = new int[]{12, 11, 19, 11, 12, 15, 11, 14, 11, 18, 18, 18, 11, 12, 16, 16, 11, 13, 11, 17, 11, 17, 14, 13, 11};
				} else if (mapNumber == 19) {
						Times = new float[]{15, 20, 30, 35, 40, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 125, 130, 140, 145, 150, 160, 165, 165};
						index = new int[]{12, 11, 18, 11, 12, 15, 11, 14, 11, 18, 18, 18, 11, 12, 16, 16, 11, 13, 11, 17, 11, 17, 14, 13, 11};
				} else if (mapNumber == 20) {
						Times = new float[]{15, 20, 30, 35, 40, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 125, 130, 140, 145, 150, 160, 165, 165};
						index = new int[]{20, 13, 14, 16, 12, 14, 11, 14, 11, 18, 14, 14, 11, 19, 20, 13, 12, 18, 19, 18, 11, 17, 14, 13, 11};
				} else if (mapNumber == 21) {
						Times = new float[]{15, 20, 30, 35, 40, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 125, 130, 140, 145, 150, 160, 165, 165};
						index = new int[]{19, 14, 12, 11, 11, 15, 15, 16, 16, 18, 17, 14, 18, 19, 20, 14, 12, 18, 19, 14, 13, 13, 19, 19, 15};
				} else if (mapNumber == 22) {
						Times = new float[]{17, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 120, 125, 130, 140, 145, 150, 155, 155, 160, 165, 165};
						index = new int[]{14, 14, 13, 13, 15, 15, 15, 12, 12, 18, 17, 14, 18, 19, 20, 14, 12, 18, 19, 14, 16, 16, 14, 14, 15, 11, 11, 12, 19, 19};
				} else if (mapNumber == 23) {
						Times = new float[]{17, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 120, 125, 130, 140, 145, 150, 155, 155, 160, 165, 165};
						index = new int[]{12, 12, 14, 14, 16, 16, 15, 11, 11, 14, 14, 14, 19, 19, 20, 20, 20, 20, 15, 15, 15, 15, 15, 15, 13, 13, 13, 13, 13, 13};
				} else if (mapNumber == 24) {
						Times = new float[]{25, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 120, 125, 130, 140, 145, 150, 155, 155, 160, 165, 165};
						index = new int[]{13, 13, 13, 13, 12, 12, 12, 19, 19, 19, 15, 14, 15, 15, 17, 17, 13, 13, 12, 14, 14, 18, 18, 18, 20, 20, 20, 20, 14, 13};
				} else if (mapNumber == 25) {
						Times = new float[]{20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 70, 80, 85, 90, 100, 100, 110, 120, 120, 125, 130, 140, 145, 150, 155, 155, 160, 165, 165};
						index = new int[]{11, 11, 11, 20, 19, 17, 14, 14, 14, 17, 17, 17, 16, 16, 16, 13, 16, 16, 15, 14, 14, 12, 12, 12, 20, 12, 12, 12, 14, 11};
				} else if (mapNumber == 26) {
						Times = new float[]{20, 25, 30, 35, 40, 45, 50, 55, 60, 70, 80, 85, 90, 100, 110, 120, 120, 125, 130, 135, 137, 140, 142, 145, 150, 152, 155, 157, 160, 165};
						index = new int[]{13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13};
				} else if (mapNumber == 27) {
						Times = new float[]{20, 25, 30, 35, 40, 45, 50, 55, 60, 70, 80, 85, 90, 100, 110, 120, 120, 125, 130, 135, 137, 140, 142, 145, 150, 152, 155, 157, 160, 165};
						index = new int[]{14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14, 14};
				} else if (mapNumber == 28) {
						Times = new float[]{20, 25, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 125, 130, 135, 137, 140, 142, 145, 150, 152, 155, 157, 160, 165};
						index = new int[]{16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16};
				} else if (mapNumber == 29) {
						Times = new float[]{20, 25, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 125, 130, 135, 137, 140, 142, 145, 150, 152, 155, 157, 160, 165};
						index = new int[]{17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17, 17};
				} else if (mapNumber == 30) {
						Times = new float[]{20, 30, 35, 40, 50, 60, 65, 70, 75, 80, 85, 90, 100, 110, 120, 120, 125, 130, 135, 137, 140, 142, 145, 147, 150, 152, 155, 157, 160, 165};
						index = new int[]{16, 16, 16, 17, 17, 17, 19, 19, 19, 19, 19, 13, 13, 13, 18, 18, 18, 18, 19, 19, 19, 16, 16, 16, 16, 19, 19, 19, 19, 19};
				}
		}

		void DelayInstanceEnemy ()
		{
				// Every scheduled spawn is queued up front with Invoke, so the whole wave runs
				// even if nothing else touches this component.
				for (int i = 0; i < Times.Length; i++)
						Invoke ("InstanceEnemys", Times [i]);
		}

		public void CancleInstanceEnemy ()
		{
				// CancelInvoke with no arguments cancels every pending Invoke on this component.
				// That covers the remaining regular spawns, queued boomer spawns and the
				// EndEffectWatch reset.
				CancelInvoke ();
		}

		void InstanceEnemys ()
		{
				// The tutorial step runs on every spawn while the stored "Tutorial" value is 8,
				// not just on the first one.
				if (ObscuredPrefs.GetInt ("Tutorial") == 8) {
						TutorialController.instance.TutorialGamePlay_2 ();
				}
				// Random.Range with int arguments excludes the upper bound, so point_Y is 0, 1 or
				// 2 (Bot, Mid or Top).
				int point_Y = Random.Range (0, 3);
				GameObject enemy = Instantiate (GamePlayManager.instance.arrCharacters [index [count]], position [point_Y], Quaternion.identity) as GameObject;
				// The Y rotation of 180 turns the new object to face the opposite way from the
				// prefab's default.
				enemy.transform.eulerAngles = new Vector3 (0, 180, 0);
				enemy.SetActive (true);
				// The enemy goes into lstEnemy before the sorting offsets below are computed, so
				// its own entry is part of lstEnemy.Count.
				GamePlayManager.instance.lstEnemy.Add (enemy);

				// The lane is found by comparing the chosen point with T and M, and anything else
				// counts as Bot. If two markers gave the same point, Top would be checked before
				// Mid.
				if (position [point_Y] == T) {
						// The image is shown only if it is inactive and no earlier spawn in this
						// enable has shown one.
						if (imgTop.activeInHierarchy == false && isFirstEnemyAppear == false) {
								imgTop.SetActive (true);
								isFirstEnemyAppear = true;
						}
						enemy.GetComponent<CharacterStatus> ().strLane = "Top";
						for (int j = 0; j < enemy.GetComponent<CharacterStatus> ().arrBodyParts.Length; j++) {
								enemy.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingLayerName = "Top";
								// Each body part's order goes up by the number of allies plus
								// enemies, minus this enemy. With 2 allies and 4 enemies (this one
								// included), every part gains 5, which layers newer units above
								// older ones in the same lane.
								enemy.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count + GamePlayManager.instance.lstEnemy.Count - 1);
				
						}
						enemy.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingLayerName = "Top";
						// The stun effect's first child draws above the body parts. With 6 parts,
						// 2 allies and 4 enemies, its order is 6 + (2 - 1 + 4) * 13 = 71.
						enemy.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = enemy.GetComponent<CharacterStatus> ().arrBodyParts.Length + (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count) * 13;
				} else if (position [point_Y] == M) {
						if (imgMid.activeInHierarchy == false && isFirstEnemyAppear == false) {
								imgMid.SetActive (true);
								isFirstEnemyAppear = true;
						}
						enemy.GetComponent<CharacterStatus> ().strLane = "Mid";
						for (int j = 0; j < enemy.GetComponent<CharacterStatus> ().arrBodyParts.Length; j++) {
								enemy.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingLayerName = "Mid";
								enemy.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count + GamePlayManager.instance.lstEnemy.Count - 1);
						}
						enemy.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingLayerName = "Mid";
						enemy.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = enemy.GetComponent<CharacterStatus> ().arrBodyParts.Length + (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count) * 13;
				} else {
						if (imgBot.activeInHierarchy == false && isFirstEnemyAppear == false) {
								imgBot.SetActive (true);
								isFirstEnemyAppear = true;
						}
						enemy.GetComponent<CharacterStatus> ().strLane = "Bot";
						for (int j = 0; j < enemy.GetComponent<CharacterStatus> ().arrBodyParts.Length; j++) {
								enemy.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingLayerName = "Bot";
								enemy.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count + GamePlayManager.instance.lstEnemy.Count - 1);
						}
						enemy.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingLayerName = "Bot";
						enemy.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = enemy.GetComponent<CharacterStatus> ().arrBodyParts.Length + (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count) * 13;
				}
				// The prefab must have children named "range" and "detectSkill"; they are retagged
				// so that enemy ranges and detectors get their own tags.
				enemy.tag = "enemy";
				enemy.transform.Find ("range").tag = "enemyRange";
				enemy.transform.FindChild ("detectSkill").gameObject.tag = "enemyDetect";
				// The enemy is marked as landed at spawn.
				enemy.GetComponent<CharacterStatus> ().isLanded = true;
				MiniMapController.instance.InstanceNodeEnemy (enemy);
				// count goes up only here, after the spawn, so the next queued call reads the
				// following index entry.
				count++;
		}

		/// <summary>
		/// For a given number n, queues n boomers per lane at 2, 3, ..., n+1 seconds; n = 3 gives
		/// nine boomers in total. A number of zero or less queues no boomers, but isMoveRight is
		/// still set and then cleared.
		/// </summary>
		public void InstanceBoomer (int number)
		{
				isCallBoomer = true;
				GamePlayManager.instance.isMoveRight = true;
				for (int i = 2; i < (number + 2); i++) {
						Invoke ("InstanceBoomerTop", i);
				}
				for (int i = 2; i < (number + 2); i++) {
						Invoke ("InstanceBoomerMid", i);
				}
				for (int i = 2; i < (number + 2); i++) {
						Invoke ("InstanceBoomerBot", i);
				}
				// isMoveRight is cleared at 3 seconds whatever number is, so the flag can end
				// before the later bursts spawn.
				Invoke ("EndEffectWatch", 3f);
		}

		void EndEffectWatch ()
		{
				// Only clears the manager flag set by InstanceBoomer.
				GamePlayManager.instance.isMoveRight = false;
		}

		/// <summary>
		/// Uses the same steps as a regular spawn at T, always from arrCharacters[13]. It leaves
		/// count and the lane images alone, so boomers do not shift the regular schedule.
		/// </summary>
		void InstanceBoomerTop ()
		{
				GameObject boomer = Instantiate (GamePlayManager.instance.arrCharacters [13], T, Quaternion.identity) as GameObject;
				boomer.transform.eulerAngles = new Vector3 (0, 180, 0);
				boomer.SetActive (true);
				GamePlayManager.instance.lstEnemy.Add (boomer);

				boomer.GetComponent<CharacterStatus> ().strLane = "Top";
				for (int j = 0; j < boomer.GetComponent<CharacterStatus> ().arrBodyParts.Length; j++) {
						boomer.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingLayerName = "Top";
						boomer.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count + GamePlayManager.instance.lstEnemy.Count - 1);
				}
				boomer.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingLayerName = "Top";
				// Unlike regular spawns, the stun effect's order here is only the body part count,
				// with no offset for allies or enemies.
				boomer.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = boomer.GetComponent<CharacterStatus> ().arrBodyParts.Length;
				boomer.tag = "enemy";
				boomer.transform.Find ("range").tag = "enemyRange";
				boomer.transform.FindChild ("detectSkill").gameObject.tag = "enemyDetect";
				boomer.GetComponent<CharacterStatus> ().isLanded = true;
				MiniMapController.instance.InstanceNodeEnemy (boomer);
		}

		/// <summary>
		/// The same as InstanceBoomerTop, but at M on the "Mid" layer.
		/// </summary>
		void InstanceBoomerMid ()
		{
				GameObject boomer = Instantiate (GamePlayManager.instance.arrCharacters [13], M, Quaternion.identity) as GameObject;
				boomer.transform.eulerAngles = new Vector3 (0, 180, 0);
				boomer.SetActive (true);
				GamePlayManager.instance.lstEnemy.Add (boomer);

				boomer.GetComponent<CharacterStatus> ().strLane = "Mid";
				for (int j = 0; j < boomer.GetComponent<CharacterStatus> ().arrBodyParts.Length; j++) {
						boomer.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingLayerName = "Mid";
						boomer.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count + GamePlayManager.instance.lstEnemy.Count - 1);
				}
				boomer.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingLayerName = "Mid";
				boomer.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = boomer.GetComponent<CharacterStatus> ().arrBodyParts.Length;
				boomer.tag = "enemy";
				boomer.transform.Find ("range").tag = "enemyRange";
				boomer.transform.FindChild ("detectSkill").gameObject.tag = "enemyDetect";
				boomer.GetComponent<CharacterStatus> ().isLanded = true;
				MiniMapController.instance.InstanceNodeEnemy (boomer);
		}

		/// <summary>
		/// The same as InstanceBoomerTop, but at B on the "Bot" layer.
		/// </summary>
		void InstanceBoomerBot ()
		{
				GameObject boomer = Instantiate (GamePlayManager.instance.arrCharacters [13], B, Quaternion.identity) as GameObject;
				boomer.transform.eulerAngles = new Vector3 (0, 180, 0);
				boomer.SetActive (true);
				GamePlayManager.instance.lstEnemy.Add (boomer);

				boomer.GetComponent<CharacterStatus> ().strLane = "Bot";
				for (int j = 0; j < boomer.GetComponent<CharacterStatus> ().arrBodyParts.Length; j++) {
						boomer.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingLayerName = "Bot";
						boomer.GetComponent<CharacterStatus> ().arrBodyParts [j].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count + GamePlayManager.instance.lstEnemy.Count - 1);
				}
				boomer.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingLayerName = "Bot";
				boomer.GetComponent<CharacterStatus> ().effectStun.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = boomer.GetComponent<CharacterStatus> ().arrBodyParts.Length;
				boomer.tag = "enemy";
				boomer.transform.Find ("range").tag = "enemyRange";
				boomer.transform.FindChild ("detectSkill").gameObject.tag = "enemyDetect";
				boomer.GetComponent<CharacterStatus> ().isLanded = true;
				MiniMapController.instance.InstanceNodeEnemy (boomer);
		}
}
