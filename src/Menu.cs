/*
 * Draws the main menu with an immediate-mode GUI: three stacked buttons for the two game modes and
 * settings, with a random tip below them. Start chooses the tip, fixes a pixel layout from the
 * screen size and spawns 20 scatterers. OnGUI redraws each frame with a font scaled to the screen
 * height. Starting either mode first removes the menu music, while Settings keeps it playing.
 */
using UnityEngine;
using PreviewLabs;

public class Menu : MonoBehaviour {

	public bool AD = false;
	
	public Transform scatterer;
	public Transform scattererClone;
	
	private int sh,sw;
	private int leftBuffer, topBuffer;
	private int bh, bw;
	private int gap;
	private  int fontsize;
	
	public Font bFont;
	private float fontratio;
	
	private bool quitmenu = false;
	
	private string tip;
	
	void  Update (){		
		//Android backbutton, quit game
		if(Input.GetKeyDown (	KeyCode.Escape	)){ 
			Application.Quit();
		}
	}
	
	void OnGUI (){
		
		// Integer division happens before the float conversion, so a height of 1080 pixels gives
		// 43.
		fontratio = Screen.height / 25;
		
		GUI.skin.button.fontSize = (int)fontratio;
		GUI.skin.button.font = bFont;
		
		//Start button
		if (GUI.Button (new Rect (leftBuffer,topBuffer,bw,bh), "Score Attack")) {
			// The music object is told to unCreate before it is destroyed and the game scene
			// loads.
			GameObject mm = GameObject.Find("MenuMusic");
			mm.GetComponent<menupreserve>().unCreate();
			Destroy(mm);
			Application.LoadLevel("scoreAttack");
		}
		
		if (GUI.Button (new Rect(leftBuffer,topBuffer+bh+gap,bw,bh), "One on One")) {
			GameObject mm = GameObject.Find("MenuMusic");
			mm.GetComponent<menupreserve>().unCreate();
			Destroy(mm);
			Application.LoadLevel("bk round");
		}
		
		if (GUI.Button (new Rect(leftBuffer,topBuffer+bh*2+gap*2,bw,bh), "Settings")) {
			Application.LoadLevel("Settings");
		}
		
		GUI.skin.label.fontSize = (int)(fontratio * 0.8);
		GUI.skin.label.font = bFont;
		GUI.Label(new Rect(leftBuffer,topBuffer+bh*3+gap*3,bw,bh*2), tip);
	}

	public void showBKLink(){
		Debug.Log ("Go to Store");
	}
	
	public void Start (){
		
		tip = "Tip here";
		int tipid = Random.Range (0, 7);
		
		if (tipid == 0) {
			tip = "In Score Attack, The enemy box can't turn into the wind. Try sneaking behind it to catch some ground!";
		} else if (tipid == 1) {
			tip = "Try and encircle the enemy in a corner to maximise your area score";
		} else if (tipid == 2) {
			tip = "Use two-finger swipe to activate boost and abandon your trail to make a quick escape!";
		} else if (tipid == 3) {
			tip = "In one-on-one, the first player to get to 50% area wins";
		} else if (tipid == 4) {
			tip = "Don't get trapped in one-on-one, it counts as a loss!";
		} else if (tipid == 5) {
			tip = "Don't hit your own trail!";
		} else if (tipid == 6) {
			tip = "The longer your trail gets, the higher your score multiplier goes!";
		} else if (tipid == 7) {
			tip = "";
		}

		bool mute = PreviewLabs.PlayerPrefs.GetBool("mute");
		
		sh = Screen.height;
		sw = Screen.width;
		
		// On a 1920 × 1080 screen this gives leftBuffer 240, topBuffer 540, bh 67, bw 1440 and gap
		// 16. The buttons then sit at y 540, 623 and 706, and the tip at 789.
		leftBuffer = sw/8;
		
		topBuffer = sh/2;
		
		bh = sh/16;
		bw = sw - (leftBuffer*2);
		
		gap = bh/4;
		
		for(int i=0;i<20;i++){
			scattererClone = (Transform)Instantiate(scatterer, new Vector2(0,25), Quaternion.identity);
		}
	}
}
