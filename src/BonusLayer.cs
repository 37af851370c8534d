/*
 * Drops each child object to a target height with a bouncing move, then, six seconds after
 * starting, tells the listener once that the bonus has finished.
 */
using UnityEngine;
using EvmeTo;
public class BonusLayer : MonoBehaviour {

	bool isRunning = false;
	float stateTime = 0;
	IBonusLayerListener bonusLayerListener;

	public void addListener(IBonusLayerListener bonusLayerListener){
		this.bonusLayerListener = bonusLayerListener;
	}
	public interface IBonusLayerListener{
		void BonusLayer_Finished();
	}

	public void StartBonus(Vector3 endPosition){
		gameObject.SetActive(true);
		isRunning = true;
		// After detaching, transform.position is this object's world position, so each child is
		// moved to its own local x and a local y of endPosition.y minus this object's world y.
		transform.parent = null;
		for(int i = 0; i < transform.childCount; i++){
			GameObject g = transform.GetChild(i).gameObject;
			Vector3 startLocalPosition = g.transform.localPosition;
			Actor a = g.AddComponent<Actor>();
			a.addAction(new ActionMoveTo(startLocalPosition.x,endPosition.y - transform.position.y,2.5f,Interpolation.bounceOut));
		}
	}
	// Update is called once per frame
	void Update () {
		if(isRunning){
			stateTime += Time.deltaTime;
			// stateTime is never reset, so once six seconds have passed isRunning turns off and
			// the listener is called only on this frame.
			if(stateTime >= 6){
				isRunning = false;
				if(bonusLayerListener != null){
					bonusLayerListener.BonusLayer_Finished();
				}
			}
		}

	}
}
