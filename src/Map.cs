using UnityEngine;

public class Map : MonoBehaviour {
	public Transform objectLayer;
	// Closes the boss arena behind the hero; left empty on maps without one.
	public GameObject bossLand;
	Transform player;

	public void setPlayerForBossLand(Transform player){
		this.player = player;
		if(bossLand != null){
			bossLand.SetActive(false);
		}
	}

	void Update(){
		if(player != null && bossLand != null && !bossLand.activeSelf && player.position.x >= bossLand.transform.position.x){
			bossLand.SetActive(true);
		}
	}
}
