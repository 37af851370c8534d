/*
 * Runs a boss that, once given a player, waits three seconds, then moves toward the side it now
 * faces until it hits fixed x bounds or comes near the player, and waits again. Axe hits lower hp,
 * flash the sprites red and report death to the listener; overlapping the player reports an attack
 * at most once every three seconds. setPlayer must be called before the stand timer expires, since
 * the distance check reads player.position.
 */
using UnityEngine;

public class Boss : MonoBehaviour {
	public LayerMask whatIsGround; // 新建一个层
	public Transform groundCheck;  // 检测与地面是否接触的空物体
	private bool isGrounded;
	public Transform outCheck;
	Transform player;
	Animator mAnimator;
	float distance = 0;
	bool isStanding = false;
	float stateTime = 0;
	bool isFollow = false;
	bool isLeft = false;
	int ani = 0;
	float speedX = 0;
	public int hp{get;set;}
	bool canAttack = false;
	float attackTime = 0;
	float limit = 0.5f;
	IBossListener bossListener;
	float blinkTime = 0;
	bool isBlinking = false;
	bool startBlink = false;

	public void addBossListener(IBossListener bossListener){
		this.bossListener = bossListener;
	}

	// Use this for initialization
	void Start () {
		mAnimator = gameObject.GetComponent<Animator>();
	}
	
	public interface IBossListener{
		void Boss_Attacked();
		void Boss_Dead(Vector3 bossPosition);
	}

	void FixedUpdate() {
		if(!isGrounded){
			// Ground is sampled only until first contact; after that the body becomes kinematic
			// and a trigger, so physics no longer moves it and only transform changes do.
			isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.01f, whatIsGround);
			if(isGrounded){
				rigidbody2D.isKinematic = true;
				collider2D.isTrigger = true;
			}
		}
	}
	
	public void setPlayer(Transform player){
		this.player = player;
		isStanding = true;
	}

	void SetBlink(){
		isBlinking = !isBlinking;
		if(isBlinking){
			SpriteRenderer[] s = transform.GetComponentsInChildren<SpriteRenderer>(true);
			Color c2 = new Color(1,0,0,1);
			for(int i = 0; i < s.Length; i++){
				s[i].color = c2;
			}
		}else{
			SpriteRenderer[] s = transform.GetComponentsInChildren<SpriteRenderer>(true);
			Color c = new Color(1,1,1,1);
			for(int i = 0; i < s.Length; i++){
				s[i].color = c;
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
		if(isStanding){
			stateTime += Time.deltaTime;
			if(stateTime >= 3){
				stateTime = 0;
				distance = Mathf.Abs(transform.position.x - player.position.x);
				if(distance > limit){
					isStanding = false;
					isFollow = true;
					// The direction flips on every move whatever side the player is on; the
					// distance only decides whether a move starts.
					isLeft = !isLeft;
					transform.localScale = new Vector3(isLeft?-1:1,1,1);
					ani ++;
					// ani alternates, so odd counts charge at speed 6 with the boss sound and even
					// counts walk at 3; the first move is always a charge.
					if(ani %2 == 0){
						speedX = 3;
						mAnimator.Play("Walk");
					}else{
						speedX = 6;
						mAnimator.Play("Attack_Run");
						SoundManager.PlaySound("boss");
					}
				}
			}

		}
		if(isFollow){
			if(isLeft){
				transform.position -= new Vector3(speedX,0,0) * Time.deltaTime;
				// A move ends at x 310 going left or 323 going right, within limit (0.5) of the
				// player, or, going right, when outCheck finds no ground ahead.
				if(transform.position.x <= 310 || Mathf.Abs(transform.position.x - player.position.x) <= limit){//左边
					isStanding = true;
					isFollow = false;
					mAnimator.Play("Normal");
				}
			}else{
				transform.position += new Vector3(speedX,0,0) * Time.deltaTime;
				if(transform.position.x >= 323 || Mathf.Abs(transform.position.x - player.position.x) <= limit  || !Physics2D.OverlapCircle(outCheck.position, 0.4f, whatIsGround)){//右边
					isStanding = true;
					isFollow = false;
					mAnimator.Play("Normal");
				}
			}
		}
		if(!canAttack){
			attackTime += Time.deltaTime;
			if(attackTime >= 3){
				canAttack = true;
			}

		}
		if(startBlink){
			UpdateBlink();
		}
	}

	void UpdateBlink(){
		blinkTime += Time.deltaTime;
		if(blinkTime >= 0.5f){
			blinkTime = 0;
			// After 0.5 seconds the repeating toggle is cancelled; forcing isBlinking true before
			// SetBlink makes the final toggle land on white.
			CancelInvoke("SetBlink");
			isBlinking = true;
			SetBlink();
			startBlink = false;
		}
	}
	
	void OnTriggerEnter2D(Collider2D otherCollider){
		if(otherCollider.gameObject.name == "axe"){
			Destroy(otherCollider.gameObject);
			hp --;
			SoundManager.PlaySound("enemydie");
			blinkTime = 0;
			startBlink = true;
			isBlinking = false;
			// The toggle runs every 0.1 seconds starting from isBlinking false, so the first call
			// turns the sprites red.
			InvokeRepeating("SetBlink",0.0f,0.1f);
			if(hp <= 0){
				if(bossListener != null){
					bossListener.Boss_Dead(transform.position);
				}
				gameObject.SetActive(false);	
			}
		}
	}

	void OnTriggerStay2D(Collider2D otherCollider){
		// This fires on every physics step while overlapping; the canAttack gate, reopened after
		// three seconds in Update, limits reports to one per three seconds.
		if(otherCollider.gameObject.name == "Player" && canAttack){
			attackTime = 0;
			canAttack = false;
			if(bossListener != null){
				bossListener.Boss_Attacked();
			}
		}
	}
}
