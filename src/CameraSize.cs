using UnityEngine;

public class CameraSize : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps a width of 3.84 / 0.5625 * 2 (about 13.65) world units; at 16:9 portrait (ratio 1.778) the size
        // is 12.14.
        transform.camera.orthographicSize = (float)Screen.height / Screen.width / 0.5625f * 3.84f;
	}
	
}
