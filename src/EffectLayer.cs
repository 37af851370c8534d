/*
 * Spawns a randomly chosen death effect under this layer and plays the enemy-death sound.
 */
using UnityEngine;

public class EffectLayer : MonoBehaviour {

	public GameObject[] dieEffectPrefabs;
	
	public void addDieEffect(Vector3 position){
		// The integer Random.Range excludes its maximum, so any prefab index can be chosen.
		GameObject g = Instantiate(dieEffectPrefabs[Random.Range(0,dieEffectPrefabs.Length)]) as GameObject;
		g.transform.parent = transform;
		g.transform.position = position;
		SoundManager.PlaySound("enemydie");

	}
}
