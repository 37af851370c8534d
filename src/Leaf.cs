/*
 * Animates one leaf sprite that spins, fades and arcs sideways under gravity, then destroys itself
 * after 0.3 seconds.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {
	float angle = 0;
	float alpha = 0;
	float speedX = 1;
	float speedY = 4;
	public bool IsRight {get;set;}
	// Use this for initialization
	void Start () {
		speedX = Random.Range(0.5f,1);
		speedY = Random.Range(1f ,4f);
		alpha = 1;
		// Alpha falls by 2 per second, so at destruction it is still about 0.4.
		Destroy(this.gameObject,0.3f);
	}
	
	// Update is called once per frame
	void Update () {
		angle -= 720 * Time.deltaTime;
		transform.rotation = Quaternion.Euler(0,0,angle);
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,alpha);
		alpha -=2 * Time.deltaTime;
		if(alpha <= 0){
			alpha = 0;
		}


		if(IsRight){
			transform.position += new Vector3(speedX,speedY,0)*Time.deltaTime ;
			// speedY drops by 20 per second; starting at 4, the leaf rises for 0.2 seconds before
			// falling.
			speedY -= 20* Time.deltaTime;

		}else{
			transform.position += new Vector3(-speedX,speedY,0)*Time.deltaTime ;
			speedY -= 20* Time.deltaTime;
		}

	}
}
