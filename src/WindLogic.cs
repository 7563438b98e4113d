/*
 * Each LateUpdate overwrites the velocity of every live particle with velo along the chosen wind
 * direction; S stops them and any other value leaves velocities alone. setWind plays the attached
 * sound only when the direction actually changes.
 */
using UnityEngine;

public class WindLogic : MonoBehaviour {
	public int wind =WindLogic.S;
	public static int U = 1;
	public static int D = 2;
	public static int L = 3;
	public static int R = 4;
	public static int S = 5;
	/// <summary>
	/// Speed given to each particle along the wind axis.
	/// </summary>
	public int velo = 25;

	void Update () {
	}
	
	private void LateUpdate() {
		ParticleSystem.Particle[] list = new ParticleSystem.Particle[particleSystem.particleCount+1];
		int length = particleSystem.GetParticles(list);
		for (int i = 0; i < length; i++) {
			if (wind == WindLogic.U){
				list[i].velocity = new Vector3(0, velo, 0);
			}else if (wind == WindLogic.D){
				list[i].velocity = new Vector3(0, -velo, 0);
			}else if (wind == WindLogic.L){
				list[i].velocity = new Vector3(-velo, 0, 0);
			}else if (wind == WindLogic.R){
				list[i].velocity = new Vector3(velo, 0, 0);
			}
			if (wind == WindLogic.S){
				list[i].velocity = new Vector3(0, 0, 0);
			}
		}

		particleSystem.SetParticles(list, length);
	}
	
	public void setWind(int val){
		if (wind != val){
			wind = val;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
}
