/*
 * Moves one player across a square grid held by GameLogic, draws the trail it leaves while outside
 * claimed area, and claims the region that trail encloses. Button setters store input values, and
 * FixedUpdate calls movement1 to turn them into momentum. FixedUpdate then advances the position
 * and applies turns only when the player sits exactly on a cell corner. Each cell's creator value
 * is 1 when free and otherwise a product of marker factors, which FixedUpdate, fillSquares and
 * clearTrailSquares read and rewrite. On reaching a non-free cell, a trail hit reports a win
 * through GameLogic; otherwise fillSquares captures every free cell the opponent cannot reach, and
 * recordTurn and clearTrail manage one LineRenderer clone per straight trail segment.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour 
{
	int PC = 0;

	int ANDROID = 1;
	int iOS = 2;
	/// <summary>
	/// Grid marker factors: a trail cell holds playerID * TRAIL, a captured cell BOX * playerID,
	/// and fillSquares multiplies visited cells by TEMPBOX1 for a while; all are primes, so
	/// remainders tell the markers apart.
	/// </summary>
	int TRAIL = 11;
	int TEMPBOX1 = 13;
	int GAME = 3;
	/// <summary>
	/// Player IDs are also factors, so getCreator() % playerID tells whose trail a cell holds: 55 %
	/// 5 == 0 for P1, but 55 % 7 == 6.
	/// </summary>
	int P1 = 5;
	int P2 = 7;
	int BOX = 19;
	int OPPPOS = 17;
	/// <summary>
	/// Cell size in world units, read in Start; cell = floor((coord + 50) / scaling) and corner =
	/// cell * scaling - 50, e.g. scaling 4 maps x = -38 to cell 3 and back.
	/// </summary>
	public int scaling = 0;

	/// <summary>
	/// True until the first segment of a trail is recorded, which gets a single solid colour.
	/// </summary>
	bool firstline = true;
	
	// directions
	public static int U = 1;
	public static int D = 2;
	public static int L = 3;
	public static int R = 4;
	public static int S = 5;
	
	//game modes
	public bool scoreAttack = false;
	
	public int trailLen = 0;

	/// <summary>
	/// True while the player is outside claimed area and laying trail.
	/// </summary>
	bool freeMove = false;
	public int PLATFORM = 0;
	public GameObject logicObj = null;
	public GameLogic logic = null;
	public string Name;
	public static int playerCounter = 1;
	/// <summary>
	/// Momentum is the velocity requested by input each step; inertia is the velocity actually
	/// applied, copied from momentum only at cell corners.
	/// </summary>
	float vMomentum = 0;
	float hMomentum = 0;
	float vInertia = 0;
	float hInertia = 0;
	
	/// <summary>
	/// Per-step distances; both are exact binary fractions, so repeated additions from an integer
	/// corner can land exactly on the next corner for the equality test in FixedUpdate.
	/// </summary>
	float FAST = 0.5f;
	float SLOW = 0.25f;
	
	float speed = 0;
	
	int turnDelay = 3;
	
	/// <summary>
	/// Corner points of the current trail in order; recordTurn draws each divider between the last
	/// two.
	/// </summary>
	ArrayList turnPoints = null;
	
	Rigidbody2D body = null;
	
	float area = 0;
	
	public int playerID;
	
	int prevTravel = 0;
	
	bool clockwise = true;
	
	// divider clones
	public Transform line = null;
	public Transform lineClone = null;
	
	ArrayList trackLine = null;
	
	Vector2 TL;
	Vector2 BL;
	Vector2 TR;
	Vector2 BR;
	
	/// <summary>
	/// Divider Transforms created by recordTurn and destroyed by clearTrail.
	/// </summary>
	ArrayList trail = null;
	
	Vector2 prev = new Vector2(0, 0);
	float xDiff = 0;
	float yDiff = 0;
	float H = 0;
	float W = 0;
	
	/// <summary>
	/// Direction code U, D, L, R, or S when stopped; it persists between steps, so the player keeps
	/// moving without held input.
	/// </summary>
	public int lastPressed = 0;
	
	Vector2 lastGood = new Vector2(0, 0);
	
	bool collide = false;
	
	ArrayList collisions = null;
	
	/// <summary>
	/// The live segment running from the last turn to the player's current position.
	/// </summary>
	LineRenderer trailLine = null;
	
	public Color a;
	public Color b;
	
	public bool boost = false;
	
	int leftx = 0;
	int rightx = 0;
	int lefty = 0;
	int righty = 0;
	bool frozen = false;
	
	public bool prox = false;
	
	int currbx = 0;
	int currby = 0;
	int prevbx = 0;
	int prevby = 0;
	
	public Color fillColor;
	public Color borderColor;
	
	bool cleanTrack = false;
	
	Vector2 depart = new Vector2(0, 0);
	
	bool bd = false;
	float nv = 0;
	float nh = 0;
	
	/// <summary>
	/// Request flag set by boostInput; movement1 acts on it and FixedUpdate clears it when the
	/// player stops.
	/// </summary>
	bool boosting = false;
	
	Vector3 control = new Vector3(0, 0, 0);
	float hInputValue = 0;
	float vInputValue = 0;
	
	bool playAudio = false;
	
	// Use this for initialization
	void Awake()
	{
	}
	void Start () 
	{
		
		trailLen = 0;
		// Sound stays muted until the player leaves claimed area.
		GetComponent<AudioSource>().mute = true;
	
		// Start needs objects named Logic and Persistence; GameObject.Find returns null otherwise
		// and the GetComponent call that follows throws.
		logicObj = GameObject.Find("Logic");
		logic = logicObj.GetComponent<GameLogic>();
		logic.registerPlayer(gameObject);
		
		scaling = GameObject.Find("Persistence").GetComponent<SceneParameters>().scaling;
		
		
		trackLine = new ArrayList();
		H = logic.getH();
		W = logic.getW();
		
		// init grid references
		prevby = (int) Mathf.Floor(transform.position.y + 50)/scaling;
		prevbx = (int) Mathf.Floor(transform.position.x + 50)/scaling;
		
		body = gameObject.GetComponent<Rigidbody2D>();
		
		vMomentum = 0;
		
		hMomentum = 0;
		
		turnPoints = new ArrayList();
		
		prevTravel = S;
		
		speed = SLOW;
		
		lastPressed = S;
		
		collisions = new ArrayList();
		
		trailLine = gameObject.GetComponent<LineRenderer>();
		trailLine.material = new Material (Shader.Find("Mobile/Particles/Additive"));
		trailLine.SetColors(a, b);
		trailLine.sortingOrder = 5;
		line.GetComponent<LineRenderer>().material = new Material (Shader.Find("Mobile/Particles/Additive"));
		
		trail = new ArrayList();
		
		// Both ends start on the player, and the line stays hidden until free movement begins.
		trailLine.SetPosition(0, new Vector2(transform.position.x,transform.position.y));
		trailLine.SetPosition(1, new Vector2(transform.position.x,transform.position.y));
		trailLine.SetWidth(scaling, scaling);
		
		TR = new Vector2(6, 6);
		BR = new Vector2(6, -6);
		BL = new Vector2(-6, -6);
		TL = new Vector2(-6, 6);
		
		trailLine.enabled = false;
	}
	
	// stops all movement and disables input
	public void freeze()
	{
		hMomentum = 0;
		vMomentum = 0;
		hInertia = 0;
		vInertia = 0;
		lastPressed = S;
		frozen = true;
		// Requires PlayerAnimation3 and PlayerInput on the same object; disabling PlayerInput
		// stops further input calls.
		GetComponent<PlayerAnimation3>().fastspin = true;
		GetComponent<AudioSource>().mute = true;
		GetComponent<PlayerInput>().enabled = false;
		
	}
	
	void FixedUpdate()
	{
		// While laying trail, the live line's end follows the player.
		if (!boost && freeMove)
		{
			trailLine.SetPosition(1, new Vector2(transform.position.x,transform.position.y));
		}
		// movement1 only updates momentum; the look-ahead below uses inertia, which changes only
		// at cell corners.
		if (!frozen)
			movement1();
		
		int deltaVert = 0; // - or +
		int deltaHori = 0; // - or +
		if (vInertia > 0)
		{
			deltaVert = 1; // going up, get the box above this player
		}
		else if (vInertia < 0)
		{
			deltaVert = -1;
		}
		if (hInertia > 0)
		{
			deltaHori = 1; // going right, get the box to the right of this player
		}
		else if (hInertia < 0)
		{
			deltaHori = -1; // going left, get the box left of this player
		}
		
		
		int boxy = (int)Mathf.Floor(transform.position.y + 50)/scaling ;
		int boxx = (int)Mathf.Floor(transform.position.x + 50)/scaling ;
		
		if (boxx != prevbx || boxy != prevby)
		{
			bool onTile = true;
			
			// On entering a new cell, the cell one step ahead of the previous cell must have all
			// four neighbours free; e.g. moving right from (3,3), cells (5,3), (4,4), (4,2) and
			// (3,3) must all hold 1.
			if (logic.getSquareLogic(prevbx + deltaHori + 1, prevby + deltaVert).getCreator() != 1)
			{
				onTile = false;
			}
			if (logic.getSquareLogic(prevbx + deltaHori, prevby + deltaVert + 1).getCreator() != 1)
			{
				onTile = false;
			}
			if (logic.getSquareLogic(prevbx + deltaHori, prevby + deltaVert - 1).getCreator() != 1)
			{
				onTile = false;
			}
			if (logic.getSquareLogic(prevbx + deltaHori - 1, prevby + deltaVert).getCreator() != 1)
			{
				onTile = false;
			}
			// Entering open space starts a trail: old dividers go, the previous cell's corner
			// becomes the first turn, and the live line starts half a cell ahead in the travel
			// direction (scaling/2 is integer division, so scaling 3 gives 1).
			if (onTile && !freeMove)
			{
				freeMove = true;
				clearTrail();
				recordTurn(new Vector2(prevbx * scaling - 50, prevby * scaling - 50));
				firstline = false;
				if (!boost)
				{
					GetComponent<AudioSource>().mute = false;
					trailLine.SetPosition(0, new Vector2(prevbx * scaling - 50 + deltaHori * (scaling/2), prevby * scaling - 50 + deltaVert * (scaling/2)));
					trailLine.enabled = true;
				}
			}
			// The cell just left becomes trail, e.g. 5 * 11 = 55 for P1.
			if (!boost && freeMove)
			{
				SquareLogic pickup = logic.getSquareLogic(prevbx, prevby);
				pickup.setCreator(playerID * TRAIL);
				trailLen++;
				if(playerID == P1 && scoreAttack)
				{
					logic.setTrail(trailLen);
				}
			}
			
			prevby = boxy;
			prevbx = boxx;
		}
			
		
		// Look-ahead cell in the direction of current inertia.
		SquareLogic targetSquare = logic.getSquareLogic(boxx + deltaHori, boxy + deltaVert);
				
		// Any non-free cell ahead stops the player completely before deciding what the hit means.
		if (targetSquare.getCreator() != 1 && !frozen)  // if the square we're aiming for is owned
		{
			bool collision = false;
			hInertia = 0;
			vInertia = 0;
			hMomentum = 0;
			vMomentum = 0;
			lastPressed = S;
			// Trail values divide by 11 (55, 77), captured values do not (95 % 11 == 7).
			if (targetSquare.getCreator() % TRAIL == 0) // its a trail
			{
				collision = true;
				// Own trail: 55 % 5 == 0 for P1, while P2's 77 % 5 == 2.
				if (targetSquare.getCreator() % playerID == 0)
				{
					// hit own trail, thus win for opposite player
					// check which player this is
					if (playerID == P1)
						logic.reportCollisionWinP2();
					else if(playerID == P2)
						logic.reportCollisionWinP1();
				}
				else
				{
					// this player has to win
					if (playerID == P1)
					{
						logic.reportCollisionWinP1();
					}
						
					else if(playerID == P2)
					{
						logic.reportCollisionWinP2();
					}
				}
			}
			// The last cell is marked as trail before capture, so it ends up part of the claimed
			// border.
			SquareLogic backtrack = logic.getSquareLogic(prevbx, prevby);
			if (!boost)
			{
				backtrack.setColor(new Color(fillColor.r, fillColor.g, fillColor.b));
				backtrack.setCreator(playerID * TRAIL);
			}
			// No trail hit means the trail closed against other non-free cells, so the region is
			// captured and free movement ends; capture is skipped during boost and after game
			// over.
			if (!collision)
			{
				if (!boost && !logic.gameOver)
				{
					logic.playBoxFill();
					fillSquares();
				}
			
				freeMove = false;
				firstline = true;
				clearTrail(); // clear trail
				trailLine.enabled = false;
			}
			else
			{
				// stop moving
				recordTurn(transform.position);
			}
			
			speed = SLOW;
			
			playAudio = false;
			GetComponent<AudioSource>().mute = true;
			
			SquareLogic currentTile = backtrack;
			SquareLogic target = backtrack;
			
			if (!boost)
			{
				// check surrounding squares to see if you owned one, then land on it 
				backtrack = logic.getSquareLogic(prevbx, prevby + 1);
				if (backtrack.getCreator() == 1)
					target = backtrack;
				backtrack = logic.getSquareLogic(prevbx, prevby - 1);
				if (backtrack.getCreator() == 1)
					target = backtrack;
				backtrack = logic.getSquareLogic(prevbx + 1, prevby);
				if (backtrack.getCreator() == 1)
					target = backtrack;
				backtrack = logic.getSquareLogic(prevbx - 1, prevby);
				if (backtrack.getCreator() == 1)
					target = backtrack;
			}
			
			// No free neighbour means the player is trapped, and the opponent is reported as the
			// winner.
			if (target == currentTile && !boost)
			{
				Debug.Log("TRAPPED");
				if (playerID == P2)
					logic.reportCollisionWinP1();
				else
					logic.reportCollisionWinP2();
			}
			// Snaps to the landing cell's corner and resyncs the previous cell, so the next step
			// sees no cell change.
			transform.position = new Vector2(target.x * scaling - 50, target.y * scaling - 50);
			
			prevbx = target.x;
			prevby = target.y;
			
			// Any stop ends a boost.
			if (boost)
				logic.unboost();
				
			boost = false;
			boosting = false;
			GetComponent<ParticleSystem>().Stop();
			
			trailLine.SetPosition(1, new Vector2(transform.position.x,transform.position.y));
		}
		// Turns and speed changes happen only when the position equals the current cell's corner
		// exactly.
		if (transform.position.x == boxx * scaling - 50 && transform.position.y == boxy * scaling - 50)
		{
			if (boost)
			{
				// Boost replaces the speed magnitude but keeps each axis's sign.
				if (hInertia > 0)
					hInertia = speed;
				else if (hInertia < 0)
					hInertia = -speed;
				if (vInertia > 0)
					vInertia = speed;
				else if (vInertia < 0)
					vInertia = -speed;
			}
			
			// A turn applies only onto an axis the player isn't moving on; e.g. moving up with
			// lastPressed R gives hMomentum 0.25 and hInertia 0, so the corner is recorded and
			// inertia becomes (0.25, 0).
			if (hMomentum != 0)
			{
				if (hInertia == 0)
				{
					recordTurn(transform.position);
					hInertia = hMomentum;
					vInertia = vMomentum;
				}
			}
			else if (vMomentum != 0)
			{
				if (vInertia == 0)
				{
					recordTurn(transform.position);
					hInertia = hMomentum;
					vInertia = vMomentum;
				}
			}
			
		}
		// Advances one step by the applied inertia.
		transform.position = new Vector2(transform.position.x + hInertia, transform.position.y + vInertia);
	}
	
	// return player's location
	public Vector2 getLoc()
	{
		return new Vector2(transform.position.x, transform.position.y);
	}
	
	// fill squares
	public void fillSquares()
	{
		// find opponent
		ArrayList Unresolved = new ArrayList();
		// Starts with P1 as the opponent, then picks the other player by this player's ID.
		GameObject opponent = logic.getPlayer(P1);
		if (playerID == P1)
		{
			opponent = logic.getPlayer(P2);
		}
		if (playerID == P2)
		{
			opponent = logic.getPlayer(P1);
		}
		
		Vector2 oppLoc = opponent.GetComponent<PlayerControl>().getLoc();
		//find all "connected" squares from the opponent's square
		int oppbx = (int) (Mathf.Floor((oppLoc.x + 50)/scaling));
		int oppby = (int) (Mathf.Floor((oppLoc.y + 50)/scaling));
		
		// check up, down, left, right
		SquareLogic target = logic.getSquareLogic(oppbx, oppby);
		
		Unresolved.Add(target);
		
		// Marking by multiplying by 13 turns a free cell into 13, so it no longer tests as 1 and
		// is queued only once.
		target.setCreator(target.getCreator() * TEMPBOX1);
		
		// Breadth-first flood from the opponent over free cells in all eight directions within
		// boxDimensions; removing Unresolved[0] each pass makes the list act as a queue.
		while (Unresolved.Count > 0)
		{
			target = (SquareLogic)Unresolved[0];
			int x = target.x;
			int y = target.y;	// current coords
			
			if (x > 0 && y > 0)// bottom left
			{
				SquareLogic ch = logic.getSquareLogic(x - 1, y - 1);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			if (y > 0 && x < logic.boxDimensions - 1) // bottom right
			{
				SquareLogic ch = logic.getSquareLogic(x + 1, y - 1);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			if (x < logic.boxDimensions - 1 && y < logic.boxDimensions - 1) // top right
			{
				SquareLogic ch = logic.getSquareLogic(x + 1, y + 1);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			if (x > 0 && y < logic.boxDimensions - 1) // top left
			{
				SquareLogic ch = logic.getSquareLogic(x - 1, y + 1);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			if (y > 0) // bottom
			{
				SquareLogic ch = logic.getSquareLogic(x, y - 1);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			if (y < logic.boxDimensions - 1) // top
			{
				SquareLogic ch = logic.getSquareLogic(x, y + 1);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			if (x > 0) // left
			{
				SquareLogic ch = logic.getSquareLogic(x - 1, y);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			if (x < logic.boxDimensions - 1) // right
			{
				SquareLogic ch = logic.getSquareLogic(x + 1, y);
				if (ch.getCreator() == 1)
				{
					Unresolved.Add(ch);
					ch.setCreator(ch.getCreator() * TEMPBOX1);
				}
			}
			Unresolved.Remove(target);
		}
		


		// Any cell still exactly 1 was unreachable from the opponent and is therefore enclosed; it
		// and this player's trail become BOX * playerID (95 for P1) and are counted, while marked
		// cells are restored by dividing by 13.
		int areaCount = 0;
		int rate = 1;
		for (int x = 0; x < logic.boxDimensions; x++)
		{
			for (int y = 0; y < logic.boxDimensions; y++)
			{
				SquareLogic accessible = logic.getSquareLogic(x,y);
				if (accessible.getCreator()== 1 || accessible.getCreator() == playerID * TRAIL)
				{
					if (accessible.getCreator() == playerID * TRAIL)
					{
						accessible.setColor(new Color(this.borderColor.r, this.borderColor.g, this.borderColor.b, 0.8f));
						accessible.bump();
						accessible.activate();
					}
					else
					{
						// Only cells with both indices multiples of rate are coloured; with rate 1
						// every enclosed cell passes.
						if(x % rate == 0 && y % rate == 0)
						{
							accessible.setColor(new Color(this.fillColor.r, this.fillColor.g, this.fillColor.b));
							accessible.delayedActivate(3);
						}
					}
					areaCount++;
					accessible.setCreator(BOX * playerID);
					// The captured value is mirrored into logic.boxes.
					logic.boxes[x,y] = BOX * playerID;
				}
				else if(accessible.getCreator() % TEMPBOX1  == 0) // reset it to original
				{	
					accessible.setCreator(accessible.getCreator()/TEMPBOX1);
				}
			}
		}
		
		// tells logic what to add to %
		if (playerID == P1)
			logic.reportP1Area(areaCount);
		else if(playerID == P2)
			logic.reportP2Area(areaCount);
			
	}
	
	// mark own trail squares as available again
	public void clearTrailSquares()
	{
		
		// Returns every cell holding this player's trail marker to free (1); a boost start calls
		// this so the abandoned trail can't be hit.
		for (int x = 0; x < logic.boxDimensions; x++)
		{
			for (int y =0; y < logic.boxDimensions; y++)
			{
				SquareLogic current = logic.getSquareLogic(x,y);
				if (current.getCreator() == (playerID * TRAIL))
				{
					current.setCreator(1);
				}
			}
		}
	
	}
	
	// destroy all Divider objects
	public void clearTrail()
	{
		// Destroys all divider objects, forgets the turn points and collapses the live line onto
		// the player.
		for (int i = 0; i < trail.Count; i++)
		{
			Transform Divider = (Transform) trail[i];
			Destroy(Divider.gameObject);
		}
		trail = new ArrayList();
		turnPoints = new ArrayList();		
		trailLine.SetPosition(0, transform.position);
		trailLine.SetPosition(1, transform.position);
	}
	
	// new point
	public void recordTurn(Vector2 point)
	{
		turnPoints.Add(point);
		
		Vector2 to = new Vector2(point.x, point.y);
		Vector2 from = new Vector2(point.x, point.y);
		// With only one point, from equals to, and the half-cell adjustment below works on a
		// zero-length segment.
		if (turnPoints.Count >= 2)
		{
			from = (Vector2)turnPoints[turnPoints.Count - 2];
		}
		
		Vector2 trackLineP = new Vector2(point.x, point.y);
		
		// Horizontal segments grow half a cell at each end; e.g. from (2,6) to (10,6) with scaling
		// 4 becomes 0 to 12.
		if (to.y == from.y)
		{
			if (to.x > from.x)
			{
				to.x = to.x + scaling/2;
				from.x = from.x - scaling/2;
			}
			else
			{
				to.x = to.x - scaling/2;
				from.x = from.x + scaling/2;
			}
		}
		else if (to.x == from.x)
		{
			if (to.y > from.y)
			{
				to.y = to.y - scaling/2;
				from.y = from.y + scaling/2;
			}
			else
			{
				to.y = to.y + scaling/2;
				from.y = from.y - scaling/2;
			}
		}
		
		// The live line's new start is shifted half a cell according to the sign of each momentum
		// axis.
		if (hMomentum > 0)
		{
			trackLineP.x = trackLineP.x - scaling/2;
		}
		else if (hMomentum < 0)
		{
			trackLineP.x = trackLineP.x + scaling/2;
		}
		if (vMomentum > 0)
		{
			trackLineP.y = trackLineP.y + scaling/2;
		}
		else if (vMomentum < 0)
		{
			trackLineP.y = trackLineP.y - scaling/2;
		}
		
		// Dividers exist only while laying trail without boost; each clone spawns at (999, 999)
		// and gets its ends set right away.
		if (!boost && freeMove)
		{
			lineClone = (Transform)Instantiate(line, new Vector2(999, 999), Quaternion.identity);
			LineRenderer segment = lineClone.GetComponent<LineRenderer>();
			segment.SetPosition(0, from);
			segment.SetPosition(1, to);
			segment.SetWidth(scaling, scaling);
			if (firstline)
				segment.SetColors(b, b);
			else
				segment.SetColors(a, b);
				
			segment.enabled = true;
			trail.Add(lineClone);
			
			// Swapping a and b makes successive segments alternate their gradient direction.
			Color temp = a;
			a = b;
			b = temp;
			
			trailLine.SetColors(a, b);
			
			trailLine.SetPosition(0, new Vector2(trackLineP.x, trackLineP.y));
			trailLine.SetPosition(1, new Vector2(transform.position.x,transform.position.y));
		}
	}
	
	// when onscreen button pressed
	public void hInput(float hvalue)
	{
		// Values are only stored here; movement1 reads them on the next FixedUpdate.
		hInputValue = hvalue;
	}
	public void vInput(float vvalue)
	{
		vInputValue = vvalue;
	}
	
	// set boost bool to be true
	public void boostInput(bool boostvalue)
	{
		// A false value doesn't clear the flag; movement1 clears it on blocked input and
		// FixedUpdate clears it on stop.
		if (boostvalue)
			boosting = true;
	}
	
	// get input for normal player 1
	public void movement1()
	{
		
		vMomentum = 0f;
		hMomentum = 0f;
		
		float hora = hInputValue;
		float verti = vInputValue;

		// A boost starts once per request: the trail is dropped and its cells freed, speed becomes
		// FAST, and in score attack P1's trail count resets to 0.
		if (!boost && boosting)
		{
			trailLen = 0;
			if(playerID == P1 && scoreAttack)
			{
				logic.setTrail(0);
				prox = false;
				transform.localScale = new Vector3(4f, 4f,1f);
			}
			speed = FAST;
			boost = true;
			logic.boost();
			GetComponent<AudioSource>().mute = true;
			trailLine.enabled = false;
			clearTrailSquares();
			clearTrail();
			GetComponent<ParticleSystem>().Play();
		}
		int dvrt = 0;
		int dhori = 0;
		// Horizontal input wins when both axes are non-zero.
		if (hora > 0)
		{
			dhori = 1;
		}
		else if (hora < 0)
		{
			dhori = -1;
		}
		else if (verti > 0)
		{
			dvrt = 1;
		}
		else if (verti < 0)
		{
			dvrt = -1;
		}
		
		
		int boxy = (int)Mathf.Floor((transform.position.y + 50)/scaling);
		int boxx = (int)Mathf.Floor((transform.position.x + 50)/scaling);
		
		// Pressing toward a non-free cell clears the stored input and any pending boost request,
		// and stops the player.
		if (logic.getSquareLogic(boxx + dhori, boxy + dvrt).getCreator() != 1) // disallow direction if  next square is owned/trail
		{
			lastPressed = S;
			hora = 0;
			verti = 0;
			hInputValue = 0;
			vInputValue = 0;
			boosting = false;
		}
		
		// Pressing opposite to lastPressed is ignored unless bd is set.
		if (hora != 0)
		{
			if (hora > 0)
			{
				if (hInertia != -1)
				{
					if(bd)
					{
						lastPressed = R;
					}
					else if (lastPressed != L)
						lastPressed = R;
				}
			}
			else if (hora < 0 )
			{
				if (hInertia != 1)
				{
					if(bd)
					{
						lastPressed = L;
					}
					else if (lastPressed != R)
						lastPressed = L ;
				}
			}
		}
		else if (verti != 0)
		{
			if (verti > 0 )
			{
				if (vInertia != -1)
				{
					if(bd)
					{
						lastPressed = U;
					}
					else if (lastPressed != D)
						lastPressed = U;
				}
			}
			else if (verti < 0 )
			{
				if (vInertia != 1)
				{
					if(bd)
					{
						lastPressed = D;
					}
					else if (lastPressed != U)
						lastPressed = D;
				}
			}
		}
		
		vMomentum = 0f;
		hMomentum = 0f;
		
		// apply direction change
		if (lastPressed == U)
		{
			vMomentum = speed;
		}
		
		if (lastPressed == D)
		{
			vMomentum = -speed;
		}
		if (lastPressed == R)
		{
			hMomentum = speed;
		}
		
		if (lastPressed == L)
		{
			hMomentum = -speed;
		}
		
		// Horizontal checks come last, so they would win if both axes were set.
		int travel = S;
		if (vMomentum > 0)
		{
			travel = U;
		}
		if (vMomentum < 0)
		{
			travel = D;
		}
		if (hMomentum > 0)
		{
			travel = R;
		}
		if (hMomentum < 0)
		{
			travel = L;
		}
		
		prevTravel = travel;
	}
		
	// get input for player 2
	public void movement2()
	{
		// Applies the same direction rules as movement1, without a boost start and without
		// clearing stored input values.
		vMomentum = 0f;
		hMomentum = 0f;
		
		float hora =  0;
		float verti = 0;

		int dvrt = 0;
		int dhori = 0;
		if (hora > 0)
		{
			dhori = 1;
		}
		else if (hora < 0)
		{
			dhori = -1;
		}
		else if (verti > 0)
		{
			dvrt = 1;
		}
		else if (dvrt < 0)
		{
			dvrt = -1;
		}
		
		int boxy = (int)Mathf.Floor((transform.position.y + 50)/scaling);
		int boxx = (int)Mathf.Floor((transform.position.x + 50)/scaling);
		
		if (logic.getSquareLogic(boxx + dhori, boxy + dvrt).getCreator() != 1) // disallow direction if next square is owned/trail
		{
			lastPressed = S;
			hora = 0;
			verti = 0;
		}
		
		if (hora != 0)
		{
			if (hora > 0)
			{
				if (hInertia != -1)
				{
					if(bd)
					{
						lastPressed = R;
					}
					else if (lastPressed != L)
						lastPressed = R;
				}
			}
			else if (hora < 0)
			{
				if (hInertia != 1)
				{
					if(bd)
					{
						lastPressed = L;
					}
					else if (lastPressed != R)
						lastPressed = L ;
				}
			}
		}
		else if (verti != 0)
		{
			if (verti > 0)
			{
				if (vInertia != -1)
				{
					if(bd)
					{
						lastPressed = U;
					}
					else if (lastPressed != D)
						lastPressed = U;
				}
			}
			else if (verti < 0)
			{
				if (vInertia != 1)
				{
					if(bd)
					{
						lastPressed = D;
					}
					else if (lastPressed != U)
						lastPressed = D;
				}
			}
		}
		
		vMomentum = 0f;
		hMomentum = 0f;
		
		// apply direction change
		if (lastPressed == U)
		{
			vMomentum = speed;
		}
		
		if (lastPressed == D)
		{
			vMomentum = -speed;
		}
		if (lastPressed == R)
		{
			hMomentum = speed;
		}
		
		if (lastPressed == L)
		{
			hMomentum = -speed;
		}
		
		int travel = S;
		if (vMomentum > 0)
		{
			travel = U;
		}
		if (vMomentum < 0)
		{
			travel = D;
		}
		if (hMomentum > 0)
		{
			travel = R;
		}
		if (hMomentum < 0)
		{
			travel = L;
		}
		
		prevTravel = travel;
	}
	
	// mesh creation code
	public void makePlayerMesh()
	{
		ArrayList vectorsSorted = new ArrayList();
		
		// A rectangle centred on the local origin with half-sizes W/50 and H/50.
		vectorsSorted.Add(new Vector2(-W/50, -H/50));
		vectorsSorted.Add(new Vector2(-W/50, H/50));
		vectorsSorted.Add(new Vector2(W/50, H/50));
		vectorsSorted.Add(new Vector2(W/50, -H/50));

		Vector2[] vertices2d = new Vector2[vectorsSorted.Count];
		
		for (int i = 0; i < vectorsSorted.Count; i++) 
		{
			vertices2d[i] = (Vector2)vectorsSorted[i];
		}

		// Use the triangulator to get indices for creating triangles
		Triangulator tr = new Triangulator(vertices2d);
		// Triangulator turns the four corners into triangle indices for the mesh.
		int[] indices = tr.Triangulate();

		// Create the Vector3 vertices
		Vector3[] vertices = new Vector3[vertices2d.Length];
		for (int i=0; i < vertices.Length; i++) 
		{
			vertices[i] = new Vector3(vertices2d[i].x, vertices2d[i].y, transform.position.z);
		}

		// Create the mesh
		Mesh msh = new Mesh();
		msh.vertices = vertices;
		msh.triangles = indices;
		msh.RecalculateNormals();
		msh.RecalculateBounds();
		
		// Set up game object with mesh;
		vertices = msh.vertices;
		Vector2[] uvs = new Vector2[vertices.Length];
		for (int i = 0; i < uvs.Length; i++) 
		{
			// UVs come from each vertex's x and z, and z is the same for every vertex.
			uvs[i] = new Vector2(vertices[i].x, vertices[i].z);
		}
		msh.uv = uvs;
		
		MeshFilter filter = GetComponent<MeshFilter>();
		filter.mesh = msh;
	}
}
