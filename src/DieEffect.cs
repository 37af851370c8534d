/*
 * Removes its own game object when AutoDestroy is called.
 */
using UnityEngine;

public class DieEffect : MonoBehaviour {

	public void AutoDestroy(){
		Destroy(gameObject);
	}
}
