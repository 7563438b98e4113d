/*
 * Each frame, this component reads input for the mode it is set to and passes horizontal, vertical
 * and boost values to the PlayerControl on the same object. The modes are: keyboard axes for P1 or
 * P2, touch drags for android1 and android2, or a random CPU driver that also starts timed wind
 * through WindLogic. Before any mode is handled, M mutes all audio, and Escape calls unCreate on
 * the persistent Persistence and BGM objects, destroys them and loads the "menu" scene. Swipe runs
 * apart from Update and records a single finger's swipe direction in swipeDir.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour {

	public int mode;
    /// <summary>
    /// P1 has no initializer, so it is 0, and a mode of 0 selects the P1 keyboard branch.
    /// </summary>
    public int P1;
    public int P2= 1, ONLINE= 2,android1 = 3, android2 = 4,CPUScoreAttack = 5;
	public float rand;
    public bool scoreAttack;


	private WindLogic windLogic;
	private PlayerControl pc;
	private int swipeDir = S;
	/// <summary>
	/// These direction codes are shared by swipeDir and wind. In the CPU branch, S marks the state
	/// with no wind.
	/// </summary>
	public static int U = 1, D = 2, L = 3, R = 4, S = 5;
    public int wind;
    public bool AD;
    private float lastClientHInput;
    private float lastClientVInput;
	private bool lastClientBoostInput;
    private float serverCurrentHInput;
    private float serverCurrentVInput;
    private bool serverCurrentBoostInput;
	private Camera mainCamera;
    public bool singleplayer = true;
    private float windtimer;

    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
    //Use Vector2 rather than the Vector3 if using this for a two-dimensional game
    private Vector2 firstPressPos2;
    /// <summary>
    /// -1 means Swipe is not tracking a finger. Otherwise it holds the fingerId being followed.
    /// </summary>
    private int ID = -1;

    		void Awake () {
		pc = gameObject.GetComponent<PlayerControl>();        
		mainCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
	}
	// Use this for initialization
	void Start () {
		// windLogic is looked up only when scoreAttack is set, and the CPUScoreAttack branch calls
		// setWind on it.
		if (scoreAttack) {
			windLogic = GameObject.Find ("Wind").GetComponent<WindLogic> ();

		}
	}
	
	// Update is called once per frame
	void Update () {
		
        // Muting pauses the AudioListener and zeroes its volume. Nothing in this class undoes it.
        if(Input.GetKeyDown(KeyCode.M)){
            AudioListener.pause = true;
            AudioListener.volume = 0f;
        }
        // unCreate runs on each persistent object before it is destroyed. For SceneParameters this
        // clears its static created flag, so the instance in the next scene is treated as the
        // first one.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            GameObject obj = GameObject.Find("Persistence");
            obj.GetComponent<SceneParameters>().unCreate();
            GameObject.Destroy (obj);

            GameObject bgm = GameObject.Find("BGM");
            bgm.GetComponent<preserve1>().unCreate();
            GameObject.Destroy (bgm);
            GameObject bgm2 = GameObject.Find("BGM2");
            bgm2.GetComponent<preserve2>().unCreate();
            GameObject.Destroy (bgm2);
            GameObject bgm3 = GameObject.Find("BGM3");
            bgm3.GetComponent<preserve3>().unCreate();
            GameObject.Destroy (bgm3);

            
            if (AD){
                Application .LoadLevel("menu");
                
                
            }
            else{
              	Application .LoadLevel("menu");             
            }
           
            
        }
		if (mode == ONLINE) {
		
			
        } else if (mode == P1) {
            // GetAxis returns values in -1..1, set by the named axes in the Input Manager.
            float Hinput = Input.GetAxis("P1 Horizontal");
            float Vinput = Input.GetAxis("P1 Vertical");
			bool boost = Input.GetButton("P1 Boost");		
            pc.hInput(Hinput);
            pc.vInput(Vinput);
			pc.boostInput(boost);
           
            
        } else if (mode == P2) {
            float Hinput = Input.GetAxis("P2 Horizontal");
            float Vinput = Input.GetAxis("P2 Vertical");
            bool boost = Input.GetButton("P2 Boost");
            pc.hInput(Hinput);
            pc.vInput(Vinput);
            pc.boostInput(boost);
            
        } else if (mode == android2) {
            // Only touches in the lower half of the screen count here, since Unity touch y is
            // measured from the bottom. The first such touch drives movement using its raw pixel
            // delta along its dominant axis. For example, a delta of (5, -2) gives hInput(5) and
            // vInput(0). A second qualifying touch turns on boost.
            if (Input.touchCount >= 1)
            {
                int touchct = 0;
                bool changed = false;
                for(int i = 0;i < Input.touchCount; i++)
                {
                    Vector3 pos = Input.GetTouch(i).position;
                    if(pos.y < Screen.height/2 )
                    {
                        touchct++;
                        Vector2 delta = Input.GetTouch(i).deltaPosition;

                        if( !changed)
                        {
                            if(Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                            {
                                pc.hInput(delta.x);
                                pc.vInput(0);
                            }
                            else
                            {
                                pc.vInput(delta.y);
                                pc.hInput(0);
                            }
                            changed = true;
                        }
                    }
                    // This check sits inside the loop, so it fires as soon as two qualifying
                    // touches have been counted.
                    if(touchct >=2)
                    {
                        pc.boostInput(true);
                    }

                }

            
            }
        } else if (mode == android1) {
           

            if (Input.touchCount >= 1)
            {
                int touchct = 0;
                bool changed = false;
                for(int i = 0;i < Input.touchCount; i++)
                {
                    Vector3 pos = Input.GetTouch(i).position;
                    // This branch mirrors android2 but uses the upper half of the screen. When
                    // singleplayer is true, which is the default, every touch counts.
                    if(pos.y > Screen.height/2 || singleplayer)
                    {
                        touchct++;
                        Vector2 delta = Input.GetTouch(i).deltaPosition;

                        if( !changed)
                        {
                            if(Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                            {
                                pc.hInput(delta.x);
                                pc.vInput(0);
                            }
                            else
                            {
                                pc.vInput(delta.y);
                                pc.hInput(0);
                            }
                            changed = true;
                        }
                    }
                    if(touchct >=2)
                        {
                            pc.boostInput(true);
                        }

                }

            
            }

        }
 
        else if (mode == CPUScoreAttack) {
 
			// With no wind active, Random.Range(0, 100) yields 0..99, so rand > 97 gives a 2%
			// chance per frame. The second roll yields 0..13: values 0–3 pick L, R, U or D (1/14
			// each), and 4–13 leave S. setWind is called either way. If S is chosen, the 3-second
			// timer has no effect and the chance is rolled again next frame.
			if (wind == S) {
				rand = Random.Range (0, 100);
				if (rand > 97) {
					windtimer = 3;
					rand = Random.Range (0, 14);
					if (rand == 0) {
						wind = L;

					} else if (rand == 1) {
						wind = R;

					} else if (rand == 2) {
						wind = U;

					} else if (rand == 3) {
						wind = D;

					} else {
						wind = S;
					}
					windLogic.setWind (wind);
					rand = Random.Range (0, 100);
					// This roll gives a 9% chance (91..99). It pushes one axis to ±1 and always
					// zeroes the other axis, but the push is skipped when wind equals the
					// direction listed in that case.
					if (rand > 90) {
						rand = Random.Range (0, 4);
						if (rand == 0) {
							if (wind != L) {
								pc.hInput (1);
							}
							pc.vInput (0);

						} else if (rand == 1) {
							if (wind != R) {
								pc.hInput (-1);
							}
							pc.vInput (0);

						} else if (rand == 2) {
							if (wind != D) {
								pc.vInput (1);
							}
							pc.hInput (0);

						} else if (rand == 3) {
							if (wind != U) {
								pc.vInput (-1);
							}
							pc.hInput (0);

						}
					}
				}
			} else {
				// While wind is active, the timer counts down and then resets only the local wind
				// to S. WindLogic is not told about the reset here.
				windtimer -= Time.deltaTime;
				if (windtimer <= 0) {
					windtimer = 0;
					wind = S;

				}
			}
			// The CPU holds boost every frame. It then makes a separate 9% steering roll each
			// frame, following the same rules as the roll made when wind starts.
			pc.boostInput (true);
			rand = Random.Range (0, 100);
			if (rand > 90) {
				rand = Random.Range (0, 4);
				if (rand == 0) {
					if (wind != L) {
						pc.hInput (1);
					}
					pc.vInput (0);

				} else if (rand == 1) {
					if (wind != R) {
						pc.hInput (-1);
					}
					pc.vInput (0);

				} else if (rand == 2) {
					if (wind != D) {
						pc.vInput (1);
					}
					pc.hInput (0);

				} else if (rand == 3) {
					if (wind != U) {
						pc.vInput (-1);
					}
					pc.hInput (0);

				}
			}
        }
    }

    /// <summary>
    /// Tracks the first finger that begins a touch. A swipe is recorded once it has moved more than
    /// MinDistance screen pixels from where it began.
    /// </summary>
    public void Swipe() {
        float MinDistance = 3.0f;
        foreach (Touch touch in Input.touches)  //For each touch
        {
            Vector2 position = touch.position;

            //acquire new position, first case : just when the finger touches the screen
            if (touch.phase == TouchPhase.Began && ID == -1)
            {
                ID = touch.fingerId;
                firstPressPos2 = position;

            }
            //handling events from the right finger
            else if (touch.fingerId == ID)
            {
                //check the current one
                Vector2 currentPos = (position - firstPressPos2);

                //acquire new position, third case : just when the finger leaves the screen
                if (touch.phase == TouchPhase.Moved  && currentPos.magnitude > MinDistance)
                {
                    // ID is cleared only when the tracked finger moves more than MinDistance. A
                    // swipe ends tracking so the next Began touch can be claimed.
                    ID = -1;

                    // The dominant axis of the offset decides the direction. For example, (-4, 1)
                    // has a magnitude of about 4.1, which exceeds 3, and |x| is greater than |y|
                    // with x < 0, so the result is L.
                    if (Mathf.Abs(currentPos.x) > Mathf.Abs(currentPos.y)) //Horizontal swipe found
                    {
                        if (currentPos.x > 0) //Right swipe found
                        {
                            Debug.Log("Swipe Right Found");
                            swipeDir = R;
                        }
                        else //Left swipe found
                        {
                            Debug.Log("Swipe Left Found");
                            swipeDir = L;
                        }
                    }
                    else //Vertical swipe found
                    {
                        if (currentPos.y > 0) //Up swipe found
                        {
                            Debug.Log("Swipe Up Found");
                            swipeDir = U;
                        }
                        else //Down swipe found
                        {
                            Debug.Log("Swipe Down Found");
                            swipeDir = D;
                        }
                    }
                }
            }
        }
        
       
    }
}
