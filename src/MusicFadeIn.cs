using UnityEngine;

/// <summary>
/// Raises a music layer's volume gradually once started.
/// </summary>
public class MusicFadeIn : MonoBehaviour {
	
	AudioSource bgm;
	float volume;
	
	bool fading;
	
	float incRate = 0.1F;
	
	// Use this for initialization
	void Start () {
		bgm = gameObject.GetComponent<AudioSource>();
		
		fading = false;
	}

	public void startFade(){
		// Every call restarts the fade at zero volume.
		volume = 0;
		bgm.volume = 0;
		fading = true;
		bgm.mute = false;
	}

	public void zero(){
		volume = 0;
		fading = false;
		bgm = gameObject.GetComponent<AudioSource>();

		bgm.volume = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (fading) {
			// The volume stops rising once it passes 0.6, at 0.1 per second.
			if(bgm.volume <= 0.6F){
				volume += incRate*Time.deltaTime;
				bgm.volume = volume;
			}	
		}
	}
}
