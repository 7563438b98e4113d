using UnityEngine;

/// <summary>
/// Spins the player continuously; boost doubles the rate to 500 degrees per second.
/// </summary>
public class PlayerAnimation3 : MonoBehaviour {

	public bool fastspin;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.GetComponent<PlayerControl>().boost) {
			transform.Rotate (Vector3.back * Time.deltaTime * 500);	
		} else {
			transform.Rotate (Vector3.back * Time.deltaTime * 250);	
		}
		// fastspin adds a further 250 degrees per second on top of either rate.
		if (fastspin) {
			transform.Rotate (Vector3.back * Time.deltaTime * 250);
		}
	}
}
