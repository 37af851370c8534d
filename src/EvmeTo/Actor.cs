using UnityEngine;
using System.Collections.Generic;

namespace EvmeTo{
	// Runs each added action every frame until it is done.
	public class Actor : MonoBehaviour {
		List<ActionMoveTo> actions = new List<ActionMoveTo>();

		public void addAction(ActionMoveTo action){
			actions.Add(action);
		}

		void Update(){
			for(int i = actions.Count - 1; i >= 0; i--){
				if(actions[i].Act(transform,Time.deltaTime)){
					actions.RemoveAt(i);
				}
			}
		}
	}
}
