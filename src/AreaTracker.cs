/*
 * Shows a number on this object's TextMesh and draws two horizontal bars that grow outward from x
 * = 1 in step with a reported area percentage. Start shows the best score read from the
 * Persistence object and creates four bars from the line prefab at zero length. setPercentage then
 * stretches two of those bars. Calling disable before Start hides the bars, and once disabled,
 * setPercentage ignores every later report.
 */
using UnityEngine;

public class AreaTracker : MonoBehaviour {
	public float percentage;
	public Transform line;
	public Transform lineh1,linev1,lineh2,linev2;

	public int width;
	public Color a;
	public Color b;

	private bool disabled;

	private int score;
	private int hiscore;

		// Use this for initialization
	void Start () {
		int hiscore = GameObject.Find("Persistence").GetComponent<SceneParameters>().bestScore;
		reportScore(hiscore);
		lineh1 = (Transform)Instantiate(line);
		lineh2 = (Transform)Instantiate(line);
		linev1 = (Transform)Instantiate(line);
		linev2 = (Transform)Instantiate(line);

		// With startLength at zero both ends coincide, so every bar starts with zero length until
		// setPercentage stretches it.
		float startLength = 0;

		LineRenderer ln1 = lineh1.GetComponent<LineRenderer>();
		ln1.SetPosition(0,new Vector2(0, width));
		ln1.SetPosition(1,new Vector2(-startLength, width));

		LineRenderer ln2 = lineh2.GetComponent<LineRenderer>();
		ln2.SetPosition(0,new Vector2(0, width));
		ln2.SetPosition(1,new Vector2(-startLength, width));

		LineRenderer ln3 = linev1.GetComponent<LineRenderer>();
		ln3.SetPosition(0,new Vector2(0, width));
		ln3.SetPosition(1,new Vector2(-startLength, width));

		LineRenderer ln4 = linev2.GetComponent<LineRenderer>();
		ln4.SetPosition(0,new Vector2(0, width));
		ln4.SetPosition(1,new Vector2(-startLength, width));

		if (disabled) {
			LineRenderer l = lineh1.GetComponent<LineRenderer>();
			l.enabled = false;
			l = lineh2.GetComponent<LineRenderer>();
			l.enabled = false;
			l = linev1.GetComponent<LineRenderer>();
			l.enabled = false;
			l = linev2.GetComponent<LineRenderer>();
			l.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void reportScore(int v){
		score = v;

		// Values below 10 get a leading zero, so 7 shows as "07" and 12 shows as "12".
		if (score < 10) {
			gameObject.GetComponent<TextMesh> ().text = "0" + v;
		} else {
			gameObject.GetComponent<TextMesh> ().text = string.Empty + v;
		}
	}

	public void reportHiScore(int v){
		hiscore = v;

		gameObject.GetComponent<TextMesh> ().text = "HiScore: " + v;
	}

	public void disable(){
		disabled = true;
	}

	/// <summary>
	/// The bars only exist after Start, so this must not run before Start has run.
	/// </summary>
	public void setPercentage(float value){
		if(!disabled){
			percentage = value;
			
			// A zero or negative value leaves the bars as they were.
			if (percentage > 0) {
				float line_length = 50;
				
				if(percentage >=50){
					percentage = 50;
				}
				
				// Because line_length equals the cap of 50, tick always equals the clamped
				// percentage. For example, 20 gives 50 / 2.5 = 20, so lineh1 runs from x = 1 to
				// -19 and lineh2 runs from 1 to 21.
				float tick = line_length / (50 / percentage);
				
				
				LineRenderer l1 = lineh1.GetComponent<LineRenderer>();
				l1.SetColors(a, b);
				l1.SetPosition (0, new Vector2 (1, width));
				l1.SetPosition (1, new Vector2 (1 - tick, width));
				l1.SetWidth (3, 3);
				l1.enabled = true;
				
				LineRenderer l2 = lineh2.GetComponent<LineRenderer>();
				l2.SetColors(a, b);
				l2.SetPosition (0, new Vector2(1,width));
				l2.SetPosition (1, new Vector2(1+tick,width));
				l2.SetWidth(3,3);
				l2.enabled = true;
			}
			
			if (percentage > 25) {
			}
		}
	}
}
