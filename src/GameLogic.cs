/*
 * Runs one round of the area game. Other components report claimed boxes and trail length here,
 * and this class turns them into area percentages against sp.squares, a score multiplier and
 * layered music. A player reaching 50% in one-on-one, or any player-one area report in score
 * attack, ends the round: all registered players freeze, effects play, and restartTimer counts
 * down in Update until the scene reloads. Start must run first, because it finds the displays,
 * audio and Persistence object that the other methods use.
 */
using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour {
	public float area;		//area of borders 
	float squares;	//number of squares in the area
	public ArrayList enclosure;	//area given to player grid representation
	public ArrayList borderLines;
	public ArrayList players;
	public bool scoreAttack;
	
	//Array representation of grid for logic purposes
	//player 1 starts at -50,-50
	public Transform[,] fillSquares;
	

	//Fill square and its clone to be instantiated
	public Transform fillSquare;
	public Transform fillSquareClone;

	public Transform scatterer;
	public Transform scattererClone;

	public float RESTART = 4f;

	private float cameraMod = 1.005f;

	public float H = 100;
	public float W = 100;

	public int GAME = 3;
	public int boxDimensions = 105;
	public int platform = 1;
	public int trailLen;
	int multiplierFactor = 10;
	public GameObject bgm2,bgm1,bgm3;

	private SceneParameters sp;

	public bool mute;

	AudioSource boxfill;
	AudioSource boosting;

	public bool gameOver;

	public int[,] boxes; //Stores 0 for blank, 1 for p1, 2 for p2, 3 for walls

	public static int PC = 0;
	public static int MOBILE = 1;

	public ArrayList boxmeshes;

	GameObject p1a, p2a;
	TextMesh trail;

	float multiplier = 0;

	/// <summary>
	/// Passing 0 begins a new trail: it silences the upper music layers and clears the multiplier,
	/// which is then recomputed to 1x. b2 and b3 stop a layer's fade from being restarted, because
	/// startFade sets the volume back to zero.
	/// </summary>
	public void setTrail(int v){
		if (v == 0) {
			bgm2.GetComponent<MusicFadeIn>().zero();
			bgm3.GetComponent<MusicFadeIn>().zero();

			b2 = false;
			b3 = false;

			multiplier = 0;
		}
		trailLen = v;
		if (trailLen >= multiplierFactor * 2 && !b2) {
			bgm2.GetComponent<MusicFadeIn> ().startFade();
			b2 = true;
		}
		if(trailLen >= multiplierFactor * 4 && !b3){
			bgm3.GetComponent<MusicFadeIn>().startFade();
			b3 = true;
		}

		// Integer division happens first, so a trail of 25 gives (2 + 2) / 2 = 2x and a trail of
		// 39 gives 2.5x. The shown multiplier only rises until the next reset.
		int currentMultiplier = trailLen / multiplierFactor + 2;
		float realMultiplier = currentMultiplier / 2f;

		if(realMultiplier > multiplier){
			multiplier = realMultiplier;
		}

		trail.text = "Multiplier " + multiplier + "x";
	}

	// Use this for initialization
	void Start () {

		p2a =  GameObject.Find("AreaP2");	//player 2 area percentage display
		p1a =  GameObject.Find("AreaP1");	//player 1 area percentage display
		trail = GameObject.Find("score").GetComponent<TextMesh>();
		gameOver = false;


		GameObject persist = GameObject.Find("Persistence");
		boxfill = GameObject.Find("SFX").GetComponent<AudioSource>();
		boosting = GameObject.Find ("Boosting").GetComponent<AudioSource> ();

		//Get persistence params
		sp = persist.GetComponent<SceneParameters>();

		//Grab params from bg class
		boxDimensions = sp.boxDimensions;

		H = 100;
		W = 100;

		enclosure = new ArrayList();
		area = H * W;

		players = new ArrayList();
		boxmeshes = new ArrayList();

		//This is where the spawn and control value for each box is stored
		boxes = new int[boxDimensions, boxDimensions];

		//Spawns the background boxes and configure behaviour of players
		sp.initSquares ();
		
		//Use BGM audio object to manage music
		
		bgm1 = GameObject.Find("BGM");
		bgm2 = GameObject.Find("BGM2");
		bgm3 = GameObject.Find("BGM3");

		bgm1.GetComponent<AudioSource>().mute = false;
		bgm2.GetComponent<AudioSource>().volume = 0;
		bgm3.GetComponent<AudioSource>().volume = 0;


		
		// This must follow the lookups above, because setTrail writes to trail and to bgm2 and
		// bgm3.
		setTrail (0);
		
	}

	/// <summary>
	/// Counts overlapping boosts, so the sound is unmuted on the first boost and muted again only
	/// when every boost has ended.
	/// </summary>
	int boostc = 0;
	public void boost(){
		if (boostc == 0) {
			boosting.mute = false;
		}
		boostc++;
	}
	public void unboost(){
		boostc--;
		if (boostc == 0) {
			boosting.mute = true;
		}
	}

	bool b2 = false;
	bool b3 = false;

	public void toggleMute(){
		mute = !mute;
	}

	public Vector2 playerLocation(int ID){

		Vector2 coords = new Vector2(55,55);

		return coords;
	}


	public void reportCollisionWinP1(){

		sp.p1score++;
		
		gameOver = true;

		restartC (getPlayer (7).GetComponent<PlayerControl> ());
	}


	public void reportCollisionWinP2(){
		
		gameOver = true;
		sp.p2score++;
		
		restartC (getPlayer (5).GetComponent<PlayerControl> ());
	}
	/// <summary>
	/// Ends a round after a collision. It freezes the players, plays this object's sound, bursts
	/// scatterers at the loser (10, or 8 on mobile) and arms the reload to happen RESTART seconds
	/// later. Music and camera are left unchanged.
	/// </summary>
	public void restartC(PlayerControl loser){

		for (int i = 0; i < players.Count; i++) {
			GameObject g = (GameObject)players[i];
			
			g.GetComponent<PlayerControl>().freeze();
		}
		
		gameObject.GetComponent<AudioSource>().Play();
		

		if(platform != MOBILE){
			for(int i=0;i<10;i++){
				scattererClone = (Transform)Instantiate(scatterer, new Vector2(loser.transform.position.x,loser.transform.position.y), Quaternion.identity);
			}
		}else{
			for(int i=0;i<8;i++){
				scattererClone = (Transform)Instantiate(scatterer, new Vector2(loser.transform.position.x,loser.transform.position.y), Quaternion.identity);
			}
		}
		
		restartTimer = RESTART;
		
	}

	/// <summary>
	/// Works like restartC, but always spawns 10 scatterers, mutes all three music tracks, and
	/// makes the camera zoom and drift toward the loser until the reload. cameraFocus is a Vector2,
	/// so the z value of -50 is dropped.
	/// </summary>
	public void restartA(PlayerControl loser){

		for (int i = 0; i < players.Count; i++) {
			GameObject g = (GameObject)players[i];
			
			g.GetComponent<PlayerControl>().freeze();
		}

		if(platform != MOBILE){
			for(int i=0;i<10;i++){
				scattererClone = (Transform)Instantiate(scatterer, new Vector2(loser.transform.position.x,loser.transform.position.y), Quaternion.identity);
			}
		}else{
			for(int i=0;i<10;i++){
				scattererClone = (Transform)Instantiate(scatterer, new Vector2(loser.transform.position.x,loser.transform.position.y), Quaternion.identity);
			}
		}

		gameObject.GetComponent<AudioSource>().Play();

		bgm1.GetComponent<AudioSource>().mute = true;
		bgm2.GetComponent<AudioSource>().mute = true;
		bgm3.GetComponent<AudioSource>().mute = true;
		
		restartTimer = RESTART;
		wobble = true;

		cameraFocus = new Vector3 (loser.transform.position.x, loser.transform.position.y,-50);
	}

	/// <summary>
	/// Scores a finished score-attack round. The current trail's multiplier is used if it beats the
	/// best so far, and that multiplier times the whole-number percentage is reported. For example,
	/// 25% at 2.5x gives 62.
	/// </summary>
	public void restartScoreAttack(){
		for (int i = 0; i < players.Count; i++) {
			GameObject g = (GameObject)players[i];
			
			g.GetComponent<PlayerControl>().freeze();
		}

		restartTimer = 2;

		int percBoxes = (int)(p1area / sp.squares * 100);
		int currentMultiplier = trailLen / multiplierFactor + 2;
		float realMultiplier = currentMultiplier / 2f;

		if(realMultiplier > multiplier){
			multiplier = realMultiplier;
		}

		sp.reportScore ((int)(p1area / sp.squares * 100));

		sp.reportHiScore ((int)(multiplier * percBoxes));
		sp.reportCurrScore((int)(multiplier * percBoxes));
	
	}

	float restartTimer;

	ArrayList scatter;

	public void restart(){
		sp.resetSquares ();
		if (!scoreAttack) {
			Application.LoadLevel ("bk round");
		} else {
			Application.LoadLevel("scoreattack");
		}

	}

	int p1area, p2area;

	/// <summary>
	/// val is added to a running total, so callers must report newly claimed boxes rather than
	/// totals. Combined coverage above 25% fades in BGM2, and above 60% it fades in BGM3, unless
	/// sp.muted is set.
	/// </summary>
	public void reportP1Area(int val){
		p1area += val;

		float p1areaPerc = (p1area / sp.squares) * 100;
		float p2areaPerc = (p2area / sp.squares) * 100;

		if (p1areaPerc + p2areaPerc > 25 && !sp.muted) {
			bgm2.GetComponent<MusicFadeIn>().startFade();
			b2 = true;
		}

		if (p1areaPerc + p2areaPerc > 60 && !sp.muted) {
			bgm3.GetComponent<MusicFadeIn>().startFade();
			b3 = true;
		}

		if (!scoreAttack) {
			p1a.GetComponent<AreaTracker> ().setPercentage (p1areaPerc);
		}

		if (p1areaPerc >= 50 || scoreAttack) {


			sp.p1score++;
			
			gameOver = true;

			if (!scoreAttack) {
				restartA (getPlayer (7).GetComponent<PlayerControl> ());
			} else {
				restartScoreAttack();
			}

		}
	}

	public bool scoreAttackAd;

	public void playBoxFill(){
		boxfill.Play ();
	}

	/// <summary>
	/// Mirrors reportP1Area for player two, but has no score-attack branch, so its display is
	/// always updated. A win places the effects at the player whose playerID is 5.
	/// </summary>
	public void reportP2Area(int val){
		p2area += val;

		float p2areaPerc = (p2area / sp.squares) * 100;
		float p1areaPerc = (p1area / sp.squares) * 100;

		if (p2areaPerc + p1areaPerc > 25 && !sp.muted) {
			GameObject.Find("BGM2").GetComponent<MusicFadeIn>().startFade();
		}

		if (p2areaPerc + p1areaPerc > 60 && !sp.muted) {
			GameObject.Find("BGM3").GetComponent<MusicFadeIn>().startFade();
		}

		p2a.GetComponent<AreaTracker>().setPercentage(p2areaPerc);

		if(p2areaPerc >= 50){

			
			gameOver = true;

			sp.p2score++;

			restartA(getPlayer(5).GetComponent<PlayerControl>());
		}
	}
	/// <summary>
	/// Gives each cell a square offset by -50, which centres the grid on the origin. The two outer
	/// rings become white GAME squares, and the inner ring activates after 3 seconds. With 105
	/// boxes, columns 2 to 102 remain, so squares counts 101 × 101 = 10201.
	/// </summary>
	public void initSquares(){
		
		// The board spans 100 units, so 105 boxes give a scaling of 100/103.
		scaling = 100f/(boxDimensions-2);

		fillSquares = new Transform[boxDimensions,boxDimensions];

		fillSquare.GetComponent<SquareLogic> ().resize (scaling);
		
		for(int x=0;x<boxDimensions;x++){
			for(int y=0;y<boxDimensions;y++){
				fillSquareClone = (Transform)Instantiate(fillSquare, new Vector2(x*scaling-50,y*scaling-50),Quaternion.identity);
				fillSquares[x,y] = fillSquareClone;
				
				SquareLogic sl = fillSquareClone.GetComponent<SquareLogic>();
				sl.x = x;
				sl.y = y;
				
				if(x==0 || y==0 || x==boxDimensions-1 || y == boxDimensions-1){
					sl.setCreator(GAME);
					sl.setColor(Color.white);
				}else if(x == 1 || y == 1 || x == boxDimensions - 2 || y == boxDimensions - 2){
					sl.setCreator(GAME);
					sl.setColor(Color.white);
					sl.delayedActivate(3f);
				}else{
					squares++;
					sl.setCreator(1);
				}
			}
		}
		
		
	}

	/// <summary>
	/// Needs fillSquares from initSquares. It restores creators and colours on the existing
	/// squares, then deactivates each one.
	/// </summary>
	public void resetSquares(){
		for(int x=0;x<boxDimensions;x++){
			for(int y=0;y<boxDimensions;y++){
				Transform fs = fillSquares[x,y];

				
				SquareLogic sl = fs.GetComponent<SquareLogic>();
				sl.x = x;
				sl.y = y;
				
				if(x==0 || y==0 || x==boxDimensions-1 || y == boxDimensions-1){
					sl.setCreator(GAME);
					sl.setColor(Color.white);
				}else if(x == 1 || y == 1 || x == boxDimensions - 2 || y == boxDimensions - 2){
					sl.setCreator(GAME);
					sl.setColor(Color.white);
					sl.delayedActivate(3f);
				}else{
					sl.setCreator(1);
				}
				sl.deActivate();
			}
		}
	}
	
	float scaling;



	//Square plus player coords to remove offset
	public SquareLogic getSquareLogic(int x, int y){
		return sp.getSquareLogic (x, y);
	
	}

	bool wobble = false;

	Vector2 cameraFocus = new Vector2(0,0);

	/// <summary>
	/// Runs every frame while wobble is set. Each frame the view shrinks by about 0.5% and the
	/// camera covers 1/30 of the remaining distance, so moving from x = 0 toward 30 it reaches 1,
	/// then about 1.97. The effect therefore speeds up with frame rate.
	/// </summary>
	public void cameraWobble(){

		GameObject camc = GameObject.Find ("MainCamera");
		Camera cam = camc.GetComponent<Camera> ();

		cam.orthographicSize = cam.orthographicSize / cameraMod;
		cam.transform.position = new Vector3 (cam.transform.position.x + (cameraFocus.x - cam.transform.position.x)/30, cam.transform.position.y + (cameraFocus.y - cam.transform.position.y)/30, cam.transform.position.z);
	}
	
	//Register a new player with active area
	public void registerPlayer(GameObject play){
		players.Add(play);
	}
	/// <summary>
	/// An unmatched ID falls back to the first registered player. If no player is registered, the
	/// index throws an exception.
	/// </summary>
	public GameObject getPlayer(int id){
		for(int i=0;i<players.Count;i++){
			GameObject p = (GameObject)players[i];
			PlayerControl pc = p.GetComponent<PlayerControl>();
			
			if(pc.playerID == id){
				return p;
			}
		}
		return (GameObject)players[0];		//prevents crashing during restart
	}
	
	public void fillBoxes(int value){
		int oldValue = -1;

		
		int i = 0;	//iterator over each box
		int j = 0;

		// Fill row i=0, until we find value

		while(oldValue != 0){
			oldValue = boxes[i++,j++];
		}
	}

	/// <summary>
	/// Off-grid reads return 0, the blank value, so probing past the edge looks like an empty cell.
	/// </summary>
	public int getBox(int x, int y){
		if (x >= 0 && y >= 0 && x < boxDimensions && y < boxDimensions) {
			return boxes [x, y];
		} else {
			return 0;
		}
	}

	public void setBox(int x, int y, int value){
		if (x >= 0 && y >= 0 && x < boxDimensions && y < boxDimensions) {
			boxes [x, y] = value;
		}
	}

	private ArrayList reverse(ArrayList a){
		int size = a.Count - 1;
		ArrayList b = new ArrayList ();

		for (int i = size; i >= 0; i--) {
			b.Add(a[i]);
		}

		return b;
	}

	// Update is called once per frame
	void Update () {

		if (wobble) {
			cameraWobble();
		}

		// restart runs only in the frame where the timer crosses zero, because the outer check
		// fails after that.
		if (restartTimer > 0) {
			restartTimer -= Time.deltaTime;

			if(restartTimer <= 0){
				restart();
			}

		}
	}

	//Npt var - can be used for future arena sizing logic
	public float getH(){
		return H;
	}

	public float getW(){
		return W;
	}
}
