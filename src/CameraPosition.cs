using UnityEngine;

/// <summary>
/// Sets the orthographic zoom per platform; iOS and any other value keep the camera's own size.
/// </summary>
public class CameraPosition : MonoBehaviour {
	public int platform;
	public int android = 1, iOS = 2, pc = 0;

		// Use this for initialization
		void Start () {
		if (platform == android) {
					camera.orthographicSize = 110;
				} else if (platform == pc) {
					camera.orthographicSize = 70;
				}
		}
	
	// Update is called once per frame
	void Update () {
	
	}
}
