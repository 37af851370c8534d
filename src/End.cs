/*
 * Reports to its listener, once only, the first time an object named Player enters its trigger,
 * passing the end's own position.
 */
using UnityEngine;

public class End : MonoBehaviour {
	public interface IEndListener{
		void End_Finished(Vector3 position);
	}

	bool isFinished = false;
	IEndListener endListener;

	public void addEndListener(IEndListener endListener){
		this.endListener = endListener;
	}

	void OnTriggerEnter2D(Collider2D otherCollider){
		if(otherCollider.gameObject.name == "Player" && !isFinished){
			isFinished = true;
			if(endListener != null){
				endListener.End_Finished(transform.position);
			}
		}
	}
}
