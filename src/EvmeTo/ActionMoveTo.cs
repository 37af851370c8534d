using UnityEngine;

namespace EvmeTo{
	// Moves the local position from where it is when the action starts to (x, y).
	public class ActionMoveTo {
		float x;
		float y;
		float duration;
		Interpolation interpolation;
		float time = 0;
		bool isStarted = false;
		Vector3 start;

		public ActionMoveTo(float x,float y,float duration,Interpolation interpolation){
			this.x = x;
			this.y = y;
			this.duration = duration;
			this.interpolation = interpolation;
		}

		// Returns true once done.
		public bool Act(Transform target,float delta){
			if(!isStarted){
				isStarted = true;
				start = target.localPosition;
			}
			time += delta;
			if(time >= duration){
				target.localPosition = new Vector3(x,y,start.z);
				return true;
			}
			float a = interpolation.Apply(time/duration);
			target.localPosition = new Vector3(start.x + (x - start.x)*a,start.y + (y - start.y)*a,start.z);
			return false;
		}
	}
}
