/*
 * Picks and shows the level's background and music, cycling through them: with two backgrounds,
 * level 3 gives (3 - 1) % 2 = 0.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {
	public GameObject[] backGrounds;
	// The music of each background.
	public string[] musicNames;
	public int typeIndex{get;private set;}
	public string musicName{get;private set;}

	public void Init(int level){
		typeIndex = (level - 1) % backGrounds.Length;
		for(int i = 0; i < backGrounds.Length; i++){
			backGrounds[i].SetActive(i == typeIndex);
		}
		musicName = musicNames[typeIndex];
	}
}
