/*
 * While IsRunning, spawns three leaves every 0.2 seconds near the player, moving in the set
 * direction, with sprites chosen by the current level's type.
 */
using UnityEngine;

public class LeafLayer : MonoBehaviour {

	public Sprite[] leafSprites;
	public GameObject leafPrefab;
	public Transform player;
	float stateTime = 0;
	int ls;
	public bool IsRunning {get;set;}
	public bool IsRight {get;set;}
	
	// Use this for initialization
	void Start () {
		int[] darkType = {
			0,0,0,0,0,1,0,1,
			1,1,0,0,0,1,1,1,
			1,0,1,0,0,1,0,1,
			0,1,0,1,0,1,0,1
		};
		
		// Attr.level is read once here and indexes the 32-entry table, so only levels 1 to 32 are
		// valid.
		ls = darkType[Attr.level - 1];

	}
	
	// Update is called once per frame
	void Update () {
		if(IsRunning){
			stateTime += Time.deltaTime;
			if(stateTime >= 0.2f){
				stateTime = 0;
				AddLeaf();
			}
		}
	}

	void AddLeaf(){
		for (int i = 0; i < 3; i++) {
			GameObject g = Instantiate (leafPrefab)as GameObject;
			// Type 0 uses sprites 2 or 3 and other types use 0 or 1, so leafSprites needs at least
			// four entries.
			if (ls == 0) {
				g.GetComponent<SpriteRenderer> ().sprite = leafSprites [Random.Range (2, 4)];
			} else {
				g.GetComponent<SpriteRenderer> ().sprite = leafSprites [Random.Range (0, 2)];
			}
			g.GetComponent<Leaf>().IsRight = IsRight;
			g.transform.parent = transform;
			// Each leaf starts 0.1 left of the player with a random vertical offset of up to 0.1.
			g.transform.position = player.position - new Vector3 (0.1f, Random.Range (-0.1f, 0.1f), 0);
		}
		
	}
}
