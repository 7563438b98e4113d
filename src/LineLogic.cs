using UnityEngine;

/// <summary>
/// Holds only the creator tag set on a line object.
/// </summary>
public class LineLogic : MonoBehaviour {
	public string creator;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
