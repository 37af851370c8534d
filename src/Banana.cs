/*
 * Spinning projectile that always moves left in a gravity arc and, on touching the object named
 * Player, hurts it from its own position and destroys itself.
 */
using UnityEngine;

public class Banana : MonoBehaviour 
{
	float angle;
	
	float speedX = 8.0f;
	float speedY = 4.0f;

	// Update is called once per frame
	void Update () {
		angle += 720*Time.deltaTime;
		transform.rotation = Quaternion.Euler(0,0,angle);
		transform.position += new Vector3(-speedX,speedY,0)*Time.deltaTime;
		speedY -= 20*Time.deltaTime;
	}

	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		if(otherCollider.gameObject.name=="Player")
		{
			otherCollider.gameObject.GetComponent<Character>().Hurt(transform.position);
			Destroy(gameObject);
		}
	}
}
