/*
 * Spawns a named axe copy at the gun, flying the hero's way, and asks the effect layer for a die
 * effect wherever that axe removes an enemy.
 */
using UnityEngine;

public class Gun : MonoBehaviour, Axe.IAxeListener {
	public EffectLayer effectLayer;
	public GameObject axePrefab;

	public void Fire(bool isRight){
		GameObject goAxe = Instantiate(axePrefab) as GameObject;
		goAxe.name = "axe";
		goAxe.transform.position = transform.position;
		Axe axe = goAxe.GetComponent<Axe>();
		axe.IsRight = isRight;
		axe.addAxeListener(this);
	}

	public void Axe_EnemyRemoved(Vector3 enemyPosition){
		effectLayer.addDieEffect(enemyPosition);
	}
}
