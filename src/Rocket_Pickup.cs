/*
 * A spinning pickup that, when a "Car"-tagged collider touches it while active, calls PickupRocket
 * on that car's CarWeapons if present, hides its mesh, and reappears after respawnTime seconds.
 */
using UnityEngine;

public class Rocket_Pickup : MonoBehaviour
{

	public float respawnTime;
	float timePassed;
	float timeAtDespawn;

	bool isEnabled = true;

	// Use this for initialization
	void Start()
	{
		Vector3 rot = transform.eulerAngles;
		rot.x += 25;
		transform.eulerAngles = rot;
	}

	// Update is called once per frame
	void Update() 
	{
		Vector3 rot = transform.eulerAngles;

		// Spins at 40 degrees per second, whatever the frame rate.
		rot.y += 40 * Time.deltaTime;

		transform.eulerAngles = rot;

		RespawnTimer();
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Car") && isEnabled)
		{
			if (col.GetComponent<CarWeapons>() != null)
			{
				col.GetComponent<CarWeapons>().PickupRocket();
			}
			// While hidden, the collider still fires triggers, but this flag blocks further
			// pickups.
			isEnabled = false;

			timeAtDespawn = Time.time;
			GetComponent<MeshRenderer>().enabled = false;
		}
	}

	void RespawnTimer()
	{
		if (isEnabled == false)
		{
			timePassed = Time.time - timeAtDespawn;
			// With respawnTime 5 and a pickup at 10 s, it reappears on the first frame after 15 s.
			if (timePassed > respawnTime)
			{
				isEnabled = true;

				GetComponent<MeshRenderer>().enabled = true;
			}			   
		}
	}
}
