/*
 * Shows either the current score or the best score as text, and draws two horizontal line segments
 * whose length follows a percentage. Start can load the best score, clones the line prefab into
 * four line objects and shrinks each to a zero-length segment at height width; setPercentage later
 * stretches two of them outward from x = 1. Calling disable before Start hides all four lines at
 * startup, and once disabled setPercentage does nothing.
 */
using UnityEngine;

public class ScoreTracker : MonoBehaviour {
	public float percentage;
	public Transform line;
	public Transform lineh1;
	public Transform linev1;
	public Transform lineh2;
	public Transform linev2;
	/// <summary>
	/// Used as the y coordinate of every line point, not as a thickness.
	/// </summary>
	public int width;
	/// <summary>
	/// When set, Start shows the best score read from the object named "Persistence".
	/// </summary>
	public bool hi;
	public Color a;
	public Color b;
	
	private bool disabled = false;
	
	private int score = 0;
	private int hiscore = 0;
	
	// Use this for initialization
	void Start () {
	
		
		if (hi){
			int bhs = GameObject.Find("Persistence").GetComponent<SceneParameters>().bestHiScore;
			this.reportHiScore(bhs);
		}
		
		lineh1 = (Transform) Instantiate(line);
		lineh2 = (Transform) Instantiate(line);
		linev1 = (Transform) Instantiate(line);
		linev2 = (Transform) Instantiate(line);
		
		float h = 0;
		
		LineRenderer lineRenderer = lineh1.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, new Vector2(0, width));
		lineRenderer.SetPosition(1, new Vector2(-h, width));
		
		lineRenderer = lineh2.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, new Vector2(0, width));
		lineRenderer.SetPosition(1, new Vector2(-h, width));
		
		lineRenderer = linev1.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, new Vector2(0, width));
		lineRenderer.SetPosition(1, new Vector2(-h, width));
		
		lineRenderer = linev2.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, new Vector2(0, width));
		lineRenderer.SetPosition(1, new Vector2(-h, width));
		
		if (disabled){
			lineRenderer = lineh1.GetComponent<LineRenderer>();
			lineRenderer.enabled = false;
			
			lineRenderer = lineh2.GetComponent<LineRenderer>();
			lineRenderer.enabled = false;
			
			lineRenderer = linev1.GetComponent<LineRenderer>();
			lineRenderer.enabled = false;
			
			lineRenderer = linev2.GetComponent<LineRenderer>();
			lineRenderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Both report methods write the same TextMesh, so whichever runs last is what is shown.
	/// </summary>
	public void reportHiScore(int v){
		this.hiscore = v;
		gameObject.GetComponent<TextMesh>().text = "HiScore: " + v;
	}
	
	public void reportCurrScore(int v){
		this.score = v;
		gameObject.GetComponent<TextMesh>().text = "Score: " + score;
	}
	
	public void disable(){
		disabled = true;
	}
	
	public void setPercentage(float value){
		if (!disabled){
			percentage = value;
			if (percentage > 0){
				float hLarge = 50;
				if (percentage >= 50){
					percentage = 50;
				}
				// With the clamp at 50, h equals percentage; for example 20 gives h = 20, so the
				// lines run from x = 1 to -19 and from 1 to 21. Zero or negative values skip
				// drawing and leave the lines as they were.
				float h = hLarge / (50/percentage);
				LineRenderer lineRenderer = lineh1.GetComponent<LineRenderer>();
				lineRenderer.SetColors(a, b);
				lineRenderer.SetPosition(0, new Vector2(1, width));
				lineRenderer.SetPosition(1, new Vector2(1 - h, width));
				lineRenderer.SetWidth(3,3);
				lineRenderer.enabled = true;
				
				lineRenderer = lineh2.GetComponent<LineRenderer>();
				lineRenderer.SetColors(a, b);
				lineRenderer.SetPosition(0, new Vector2(1, width));
				lineRenderer.SetPosition(1, new Vector2(1 + h, width));
				lineRenderer.SetWidth(3,3);
				lineRenderer.enabled = true;
			}
			if (percentage > 25){
			}
		}
	}
}
