using UnityEngine;

/// <summary>
/// Keeps the BGM2 music object across scene loads: the first instance persists, and a later one
/// from a reloaded scene destroys itself. unCreate clears this so the next loaded instance persists.
/// </summary>
public class preserve2 : MonoBehaviour {

	public static bool created;

	public void Awake(){
		if (!created) {
			DontDestroyOnLoad(this.gameObject);
			created = true;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void unCreate(){
		created = false;
	}
}
