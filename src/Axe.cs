/*
 * Spinning thrown projectile that flies in a gravity arc for up to three seconds and bounces off
 * objects named rock or thorn. Springs relaunch it, and enemy-removal reports are passed to one
 * listener.
 */
using UnityEngine;

public class Axe : MonoBehaviour 
{
	public interface IAxeListener
	{
		void Axe_EnemyRemoved(Vector3 enemyPosition);
	}

	public bool IsRight{get;set;}

	float angle;
	
	float speedX = 8.0f;
	float speedY = 4.0f;
	float speedY_O = 4.0f;
	IAxeListener axeListener;

	/// <summary>
	/// Holds only one listener; a later call replaces the earlier one.
	/// </summary>
	public void addAxeListener(IAxeListener axeListener)
	{
		this.axeListener = axeListener;
	}

	// Use this for initialization
	void Start () 
	{
		Destroy(gameObject,3.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		angle -= 720.0f*Time.deltaTime;
		transform.rotation = Quaternion.Euler(0,0,angle);
		
		if(IsRight)
		{
			transform.position += new Vector3(speedX,speedY,0)*Time.deltaTime;
			// Gravity of 20 units per second squared, so the default upward speed of 4 turns
			// downward after 0.2 seconds.
			speedY -= 20.0f*Time.deltaTime;
		}
		else
		{
			transform.position += new Vector3(-speedX,speedY,0)*Time.deltaTime;
			speedY -= 20.0f*Time.deltaTime;
		}
	}

	public void setSpeed(float speedX,float speedY)
	{
		this.speedX = speedX;
		this.speedY = speedY;
		speedY_O = speedY;
	}

	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		// A rock or thorn hit reverses direction, relaunches with the speed from setSpeed and cuts
		// horizontal speed to a third: 8 becomes about 2.67, then 0.89.
		if(otherCollider.gameObject.name.StartsWith("rock")||otherCollider.gameObject.name=="thorn")
		{
			IsRight = !IsRight;
			speedY = speedY_O;
			speedX /= 3.0f;
		}
		else if(otherCollider.gameObject.name=="springs")
		{
			speedY = speedY_O*2.0f;
		}
	}

	public void EnemyRemoved(Vector3 enemyPosition)
	{
		if(axeListener!=null)
		{
			axeListener.Axe_EnemyRemoved(enemyPosition);
		}
	}

}
