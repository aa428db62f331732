/*
 * Sets up a map's look at load. Awake switches the rain particles off and reads the map number
 * from GamePlayManager. SetSpriteBackground turns that number into a background number and a
 * mine-layout row. It passes them to SetSprite, which skins three background renderers, and to
 * SetGoldMinesPos, which places, layers and activates the gold-mine objects.
 */
using UnityEngine;

public class BackGroundSpriteController : MonoBehaviour {

	/// <summary>
	/// Nine mine spots in three rows by y: indices 0-2 at 0.8, 3-5 at -0.26 and 6-8 at -1.42;
	/// SetGoldMinesPos picks each mine's sorting layer by this row.
	/// </summary>
	private Vector3[] posGoldMines = new Vector3[]
	{
		new Vector3(1.7f,0.8f,0f), 
		new Vector3(4.54f,0.8f,0f),
		new Vector3(7.55f,0.8f,0f),
		new Vector3(1.98f,-0.26f,0f),
		new Vector3(5.18f,-0.26f,0f),
		new Vector3(9.13f,-0.26f,0f),
		new Vector3(0.63f,-1.42f,0f),
		new Vector3(4.82f,-1.42f,0f),
		new Vector3(8.34f,-1.42f,0f)
	};

	/// <summary>
	/// One row per map, row n-1 for map n, listing spot indices in order; each row holds three to
	/// five indices and -1 pads it to nine.
	/// </summary>
	private int[,] indexGoldMines = new int[,]
	{
		{0 ,2 ,3 ,8 ,-1,-1,-1,-1,-1},
		{0 ,4 ,5 ,8 ,-1,-1,-1,-1,-1},
		{0 ,1 ,4 ,5 ,-1,-1,-1,-1,-1},
		{1 ,5 ,7 ,-1,-1,-1,-1,-1,-1},
		{3 ,4 ,7 ,8 ,-1,-1,-1,-1,-1},
		{0 ,3 ,8 ,-1,-1,-1,-1,-1,-1},
		{1 ,3 ,7 ,-1,-1,-1,-1,-1,-1},
		{2 ,4 ,5 ,8 ,-1,-1,-1,-1,-1},
		{1 ,4 ,7 ,-1,-1,-1,-1,-1,-1},
		{0 ,3 ,6 ,-1,-1,-1,-1,-1,-1},
		{0 ,4 ,5 ,8 ,-1,-1,-1,-1,-1},
		{0 ,1 ,2 ,4 ,-1,-1,-1,-1,-1},
		{4 ,5 ,8 ,-1,-1,-1,-1,-1,-1},
		{1 ,3 ,7 ,8 ,-1,-1,-1,-1,-1},
		{2 ,5 ,6 ,-1,-1,-1,-1,-1,-1},
		{1 ,4 ,7 ,8 ,-1,-1,-1,-1,-1},
		{0 ,3 ,8 ,-1,-1,-1,-1,-1,-1},
		{2 ,3 ,4 ,7 ,8 ,-1,-1,-1,-1},
		{1 ,6 ,7 ,8 ,-1,-1,-1,-1,-1},
		{0 ,1 ,4 ,5 ,-1,-1,-1,-1,-1},
		{3 ,4 ,6 ,7 ,-1,-1,-1,-1,-1},
		{3 ,4 ,5 ,-1,-1,-1,-1,-1,-1},
		{0 ,4 ,6 ,7 ,-1,-1,-1,-1,-1},
		{2 ,5 ,6 ,-1,-1,-1,-1,-1,-1},
		{0 ,1 ,2 ,3 ,4 ,-1,-1,-1,-1},
		{1 ,4 ,7 ,-1,-1,-1,-1,-1,-1},
		{2 ,5 ,7 ,8 ,-1,-1,-1,-1,-1},
		{1 ,5 ,6 ,7 ,-1,-1,-1,-1,-1},
		{0 ,3 ,8 ,-1,-1,-1,-1,-1,-1},
		{1 ,3 ,7 ,-1,-1,-1,-1,-1,-1}
	};

	public GameObject particleRain;
	/// <summary>
	/// Only the first three entries get a sprite.
	/// </summary>
	public GameObject[] BGs;
	public Sprite[] backs;
	/// <summary>
	/// Slot i takes the i-th index of the map's row, so this needs at least five objects for the
	/// longest rows.
	/// </summary>
	public GameObject[] arrGoldMines;

	void Awake() 
	{
		particleRain.SetActive(false);
		// GamePlayManager.instance must already be set when this Awake runs.
		SetSpriteBackground (GamePlayManager.instance.mapNumber);
	}

	/// <summary>
	/// Each of maps 1 to 30 picks a one-based background number and layout row mapNumber-1; maps
	/// 10, 17, 23 and 30 also use background 6 and switch rain on. Any other number matches no
	/// case, so sprites and mines keep their scene state and rain stays off.
	/// </summary>
	void SetSpriteBackground(int mapNumber)
	{
		switch (mapNumber) 
		{
		case 1:
			SetSprite (4);
			SetGoldMinesPos (0);
			break;
		case 2:
			SetSprite (4);
			SetGoldMinesPos (1);
			break;
		case 3:
			SetSprite (2);
			SetGoldMinesPos (2);
			break;
		case 4:
			SetSprite (2);
			SetGoldMinesPos (3);
			break;
		case 5:
			SetSprite (2);
			SetGoldMinesPos (4);
			break;
		case 6:
			SetSprite (1);
			SetGoldMinesPos (5);
			break;
		case 7:
			SetSprite (1);
			SetGoldMinesPos (6);
			break;
		case 8:
			SetSprite (5);
			SetGoldMinesPos (7);
			break;
		case 9:
			SetSprite (5);
			SetGoldMinesPos (8);
			break;
		case 10:
			SetSprite (6);
			SetGoldMinesPos (9);
			particleRain.SetActive (true);
			break;
		case 11:
			SetSprite (1);
			SetGoldMinesPos (10);
			break;
		case 12:
			SetSprite (3);
			SetGoldMinesPos (11);
			break;
		case 13:
			SetSprite (3);
			SetGoldMinesPos (12);
			break;
		case 14:
			SetSprite (5);
			SetGoldMinesPos (13);
			break;
		case 15:
			SetSprite (2);
			SetGoldMinesPos (14);
			break;
		case 16:
			SetSprite (3);
			SetGoldMinesPos (15);
			break;
		case 17:
			SetSprite (6);
			SetGoldMinesPos (16);
			particleRain.SetActive (true);
			break;
		case 18:
			SetSprite (3);
			SetGoldMinesPos (17);
			break;
		case 19:
			SetSprite (1);
			SetGoldMinesPos (18);
			break;
		case 20:
			SetSprite (3);
			SetGoldMinesPos (19);
			break;
		case 21:
			SetSprite (1);
			SetGoldMinesPos (20);
			break;
		case 22:
			SetSprite (2);
			SetGoldMinesPos (21);
			break;
		case 23:
			SetSprite (6);
			SetGoldMinesPos (22);
			particleRain.SetActive (true);
			break;
		case 24:
			SetSprite (2);
			SetGoldMinesPos (23);
			break;
		case 25:
			SetSprite (2);
			SetGoldMinesPos (24);
			break;
		case 26:
			SetSprite (5);
			SetGoldMinesPos (25);
			break;
		case 27:
			SetSprite (2);
			SetGoldMinesPos (26);
			break;
		case 28:
			SetSprite (4);
			SetGoldMinesPos (27);
			break;
		case 29:
			SetSprite (3);
			SetGoldMinesPos (28);
			break;
		case 30:
			SetSprite (6);
			SetGoldMinesPos (29);
			particleRain.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Background numbers are one-based: map 8 passes 5, so all three renderers get backs[4].
	/// </summary>
	void SetSprite(int backNumber)
	{
		for (int i = 0; i < 3; i++) 
		{
			BGs [i].GetComponent<SpriteRenderer> ().sprite = backs [backNumber - 1];
		}
	}

	/// <summary>
	/// Walks the row until the first -1. Map 4 uses row 3, {1,5,7}: mine 0 goes to (4.54, 0.8) on
	/// Top, mine 1 to (9.13, -0.26) on Mid and mine 2 to (8.34, -1.42) on Bot. Index 3 is -1, so
	/// the method returns, and later mines are neither moved nor activated here.
	/// </summary>
	void SetGoldMinesPos(int mapIndex)
	{
		for (int i = 0; i < 9; i++) 
		{
			if (indexGoldMines [mapIndex, i] < 0)
				return;
			arrGoldMines [i].transform.position = posGoldMines [indexGoldMines [mapIndex, i]];
			arrGoldMines [i].SetActive (true);
			if (indexGoldMines [mapIndex, i] < 3) 
			{
				arrGoldMines [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Top";
			} 
			else if (indexGoldMines [mapIndex, i] < 6) 
			{
				arrGoldMines [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Mid";
			} 
			else 
			{
				arrGoldMines [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Bot";
			} 

		}
	}
}
