/*
 * Moves the hero by hand each frame rather than through physics. Run sets a horizontal speed of 5
 * per second in the chosen direction, Jump gives an upward 12 only on the ground, and Update
 * applies gravity and steps the position. Hurts, coins and falls onto the dead line go to one
 * listener, the last one added.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	public interface ICharacterListener{
		void Character_Hurt();
		void Character_AddCoin();
		void Character_CollisionDeadLine();
	}

	public LayerMask whatIsGround;
	public Transform groundCheck;
	public Gun gun;
	public LeafLayer leafLayer;
	public bool isGrounded{get;private set;}
	float speedX = 5.0f;
	float jumpSpeed = 12.0f;
	float speedY = 0;
	int direction = 0;
	bool isRight = true;
	ICharacterListener characterListener;

	public void addCharacterListener(ICharacterListener characterListener){
		this.characterListener = characterListener;
	}

	public Vector3 getPosition(){
		return transform.position;
	}

	// -1 runs left, 1 runs right, 0 stops.
	public void Run(int direction){
		this.direction = direction;
		if(direction != 0){
			isRight = direction > 0;
			// Flipping the x scale also mirrors the children, so the gun at x 0.5 moves to -0.5.
			transform.localScale = new Vector3(isRight?1:-1,1,1);
		}
	}

	public void Jump(){
		if(isGrounded){
			speedY = jumpSpeed;
		}
	}

	public void Fire(){
		gun.Fire(isRight);
	}

	void Update(){
		isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.1f, whatIsGround);
		// Standing with no upward speed holds speedY at 0, so gravity never builds up on the
		// ground; a jump of 12 slowed by 20 per second rises for 0.6 s, to about 3.6 units.
		if(isGrounded && speedY <= 0){
			speedY = 0;
		}else{
			// The same gravity of 20 as the axe, the banana and the leaves.
			speedY -= 20.0f*Time.deltaTime;
		}
		transform.position += new Vector3(direction*speedX,speedY,0)*Time.deltaTime;
		leafLayer.IsRunning = direction != 0 && isGrounded;
		leafLayer.IsRight = isRight;
	}

	public void Hurt(Vector3 from){
		// Pushed one unit away from what hit it.
		transform.position += new Vector3(transform.position.x < from.x ? -1 : 1,0,0);
		HurtByStone();
	}

	public void HurtByStone(){
		if(characterListener != null){
			characterListener.Character_Hurt();
		}
	}

	void OnTriggerEnter2D(Collider2D otherCollider){
		if(otherCollider.gameObject.name == "coin"){
			Destroy(otherCollider.gameObject);
			if(characterListener != null){
				characterListener.Character_AddCoin();
			}
		}else if(otherCollider.gameObject.name == "deadLine"){
			if(characterListener != null){
				characterListener.Character_CollisionDeadLine();
			}
		}
	}
}
