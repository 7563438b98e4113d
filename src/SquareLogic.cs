/*
 * Controls one square sprite: its creator number, an activation flag, a timed fade-in and a
 * one-off spin about the x axis. delayedActivate shows the sprite at zero alpha and Update raises
 * the alpha until the timer runs out; setRotation starts a spin that Update later stops, snapping
 * back to the identity rotation.
 */
using UnityEngine;

public class SquareLogic : MonoBehaviour {
	private bool activation;
	public int x;
	public int y;
	public float fillInTimer;
	public int creator = 1;
	public float FADEIN = 3;
	private float rotation;
	private Vector3 rot;
	
	// Use this for initialization
	void Start () {
		rot = new Vector3(1, 0, 0);
	}
	
	void Awake () {
		
	}
	
	/// <summary>
	/// Returns the square to creator 0, hidden and at unit scale.
	/// </summary>
	public void reset(){
		this.setCreator(0);
		this.deActivate();
		this.resize(1);
	}
	
	public void bump(){
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1);
	}
	
	public void resize(float size){
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.transform.localScale = new Vector2(size, size);
	}
	
	/// <summary>
	/// A new spin is ignored while one is running; the value only needs to be positive to start
	/// one.
	/// </summary>
	public void setRotation(float rot){
		if (rotation == 0){
			rotation = rot;
		}
	}
	
	public float getRotation(){
		return rotation;
	}
	
	// Update is called once per frame
	void Update () {
		if (fillInTimer > 0){
			// Alpha is FADEIN minus the time left, capped at 0.8; with FADEIN 3 and a delay of 3,
			// alpha is 0.5 when 2.5 seconds remain. A delay below 2.2 starts at the cap at once.
			float shade = FADEIN - fillInTimer;
			if (shade > .8f){
				shade = .8f;
			}
			SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, shade);
			fillInTimer -= Time.deltaTime;
			if (fillInTimer <= 0){
				fillInTimer = 0;
			}
		}
		if (rotation > 0){
			transform.Rotate(rot * Time.deltaTime * 180);
			
			Quaternion quat = transform.rotation;
			// The spin ends once the x component of the rotation quaternion turns negative;
			// components stay between -1 and 1, so the inner test does not narrow this.
			if (quat.x < 0){
				if (transform.rotation.x > -5){
					rotation = 0;
					transform.rotation = Quaternion.identity;
				}
			}
		}
	}
	
	public int getCreator(){
		return this.creator;
	}
	
	public void setCreator(int c){
		this.creator = c;
	}
	
	public void activate(){
		this.activation = true;
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = true;
	}
	
	public void deActivate(){
		this.activation = false;
		
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = false;
	}
	
	public void delayedActivate(float delay){
		this.fillInTimer = delay;
		this.activation = true;
		
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0);
		spriteRenderer.enabled = true;
	}
	
	public bool activated(){
		return this.activation;
	}
	
	public void setColor(Color col){
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.color = col;
	}
}
