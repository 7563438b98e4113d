/*
 * A walker draws a random path of line segments. Every 0.02 s step it moves by speed along one
 * axis, staying inside ±48. On a step where it turns, it freezes a copy of the template line from
 * the last turn point to its current position, colours it with a gradient, and restarts the
 * template at its current spot. Once more than 10 frozen segments exist, all of them are destroyed
 * and the walker returns to its origin with no direction.
 */
using UnityEngine;
using System.Collections;

public class ScatterLogic : MonoBehaviour {

	public Transform line, lineClone;
    public GameObject logicObj;
    public GameLogic logic; 
    private Color colorA, colorB;
    private bool odd;
    private Vector2 origin;
    public Vector2 lastTurn;
    /// <summary>
    /// Holds the instantiated segment Transforms, oldest first, so they can be removed from the
    /// front.
    /// </summary>
    private ArrayList lines;
    public float speed = 0.3f, w = 1.0f;
    /// <summary>
    /// Only the sign of these values matters for movement, and at most one of them is non-zero
    /// after any toggle. A roll of exactly 0 leaves the walker still.
    /// </summary>
    private float hdir, vdir;
	private float elapsed = 0.0f;
	// Use this for initialization
	void Start () {
        origin = new Vector2(transform.position.x, transform.position.y);
        lines = new ArrayList();
        lastTurn = new Vector2(transform.position.x,transform.position.y);
        
        colorA = new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f));
        colorB = new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f));
        // Random.Range(0f, 2f) >= 1 picks a horizontal or a vertical start with roughly even odds.
        if(Random.Range(0f,2f) >=1){
            hdir = Random.Range(-1f,1f);
            vdir = 0;
        }
        else{
            hdir = 0;
            vdir = Random.Range(-1f,1f);
        }

        line.GetComponent<LineRenderer>().material = new Material(Shader.Find ("Mobile/Particles/Additive"));
	}
	
    /// <summary>
    /// Swaps the active axis and gives it a fresh random value in -1..1. This is the same toggle
    /// Update uses on a turn.
    /// </summary>
    public void changeDir(){
        if(hdir == 0){
            hdir = Random.Range(-1f,1f);
            vdir = 0;
        }
        else{
            hdir = 0;
            vdir = Random.Range(-1f,1f);
        }
    

    }
	// Update is called once per frame
	void Update () {

        elapsed += Time.deltaTime;
        // The fixed-step accumulator subtracts 0.02 rather than resetting, so leftover time
        // carries forward. It still runs at most one step per frame.
        if(elapsed > 0.02f){

            elapsed -= 0.02f;

            // Integer Range yields 0..99, so turn > 90 gives a 9% chance per step.
            float turn = Random.Range(0,100);
            if (turn>90){
                if(hdir == 0){
                    hdir = Random.Range(-1f,1f);
                    vdir = 0;
                }
                else{
                    hdir = 0;
                    vdir = Random.Range(-1f,1f);
                }
                
                lineClone = (Transform) Instantiate(line, new Vector2(transform.position.x,transform.position.y), Quaternion.identity);

                lines.Add(lineClone);

                LineRenderer preserved = lineClone.GetComponent<LineRenderer>();
                preserved.SetWidth(w, w);
                // lastTurn moves to the current position between the two SetPosition calls, so the
                // segment spans from the previous turn to here. Both ends are shifted by w/2: on x
                // when the new direction is vertical, and on y otherwise.
                if (vdir !=0 ){
                    preserved.SetPosition(0,new Vector2(lastTurn.x + w/2, lastTurn.y));
                     lastTurn = new Vector2(transform.position.x,transform.position.y);
                    preserved.SetPosition(1,new Vector2(lastTurn.x + w/2, lastTurn.y));
                }
                else{
                    preserved.SetPosition(0,new Vector2(lastTurn.x, lastTurn.y + w/2));
                    lastTurn = new Vector2(transform.position.x,transform.position.y);
                    preserved.SetPosition(1,new Vector2(lastTurn.x, lastTurn.y + w/2));

                }
                // Colours chain across segments. When odd is false the pair is swapped, and when
                // it is true a new colorB is rolled. For example, starting from a, b: the first
                // segment gets b→a and the next gets b→c.
                if(odd){
                    colorB = new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f));
                    odd = false;
                }else{
                    Color temp = colorA;
                    colorA = colorB;
                    colorB = temp;
                    odd = true;
                }
                
                preserved.SetColors(colorA,colorB);
                preserved.enabled = true;


                // The template line is collapsed to a zero-length point at the current position.
                // Steps without a turn then stretch only its end point.
                LineRenderer lineRenderer = line.GetComponent<LineRenderer>();
                lineRenderer.SetPosition(0, new Vector2(transform.position.x+speed,transform.position.y));
                lineRenderer.SetPosition(1, new Vector2(transform.position.x+speed,transform.position.y));
            }
            else{
                LineRenderer lineRenderer = line.GetComponent<LineRenderer>();
                lineRenderer.SetPosition(1, new Vector2(transform.position.x+speed,transform.position.y));
            }
            // The loop runs lines.Count times and always removes index 0, so the list is emptied.
            // With both directions at 0, the walker stays put until a turn roll. Because hdir is
            // then 0, that turn picks the horizontal axis.
            if(lines.Count >10){
                for(int i = lines.Count; i > 0; i--){
                    GameObject todestroy = ((Transform) lines[0]).gameObject;
                    lines.RemoveAt(0);
                    Object.Destroy(todestroy);

                }

                transform.position = new Vector2(origin.x,origin.y);
                lastTurn = new Vector2(origin.x,origin.y);
                hdir = 0;
                vdir = 0;

            }
            
            // Movement happens after any segment is frozen, so segments end at the position from
            // before this step. At the ±48 bounds, the walker stops but keeps its direction until
            // the next turn.
            if(hdir > 0){
                if (transform.position.x<48){
                    transform.position = new Vector2(transform.position.x+speed,transform.position.y);
                }
            }
            else if(hdir <0){
                if(transform.position.x >-48){
                    transform.position = new Vector2(transform.position.x-speed,transform.position.y);
                }
            }
            else if(vdir > 0){
                if (transform.position.y<48){
                    transform.position = new Vector2(transform.position.x,transform.position.y+speed);
                }

            }
            else if(vdir <0){
                if(transform.position.y >-48){
                    transform.position = new Vector2(transform.position.x,transform.position.y-speed);
                }
            }
        }

    
	}
}
