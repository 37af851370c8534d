/*
 * Ramps a particle system's emission rate through a timed cycle tracked in state: wait 4 seconds,
 * add 10 every 0.3 seconds until reaching 200, hold 10 seconds, then subtract 10 every 0.3 seconds
 * until 10 or less, and stop.
 */
using UnityEngine;
public class MyParticle : MonoBehaviour {
	private float emission;
	private float emissionTime;
	private bool IsRunning;
	private int state;
	// Use this for initialization
	void Start () {
		StartParticle ();
	}
	public void StartParticle()
	{
		IsRunning = true;
		// The rate found at start is the base for both ramps.
		emission = particleSystem.emissionRate;
		print(particleSystem.emissionRate);
	}
	// Update is called once per frame
	void Update () {
		if (IsRunning) {
			if (state == 0) {
				emissionTime += Time.deltaTime;
				if (emissionTime >= 4.0f) {
					emissionTime = 0.0f;
					state = 1;
				}
			} else if (state == 1) {
				emissionTime += Time.deltaTime;
				if (emissionTime >= 0.3f) {
					emissionTime = 0.0f;
					// Starting from a rate of 50, fifteen steps reach 200, taking about 4.5
					// seconds.
					emission += 10;
					particleSystem.emissionRate = emission;
					print(particleSystem.emissionRate);
					if(emission>=200)
					{
						state = 2;
					}
				}
			} else if (state == 2) {
				emissionTime += Time.deltaTime;
				if (emissionTime >= 10.0f) {
					emissionTime = 0.0f;
					state = 3;
				}
			}
			else if (state == 3) {
				emissionTime += Time.deltaTime;
				if (emissionTime >= 0.3f) {
					emissionTime = 0.0f;
					emission -= 10;
					particleSystem.emissionRate = emission;
					print(particleSystem.emissionRate);
					if(emission<=10)
					{
						IsRunning = false;
					}
				}
			}
		}
	}
}
