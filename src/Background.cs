/*
 * At start, places the object using half the camera's view width: BG_1 on the left, any other name
 * on the right, shifted by distance.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
	private int distance = 20;

	void Start ()
	{
		if(gameObject.name == "BG_1")
		{
			transform.position = new Vector3(-(Camera.main.orthographicSize * Camera.main.aspect)+1.84f, 1.56f,0f);
		}
		else
		{
			transform.position = new Vector3(distance + (Camera.main.orthographicSize * Camera.main.aspect)-1.84f, 0.63f,0f);
		}
	}
}
