/*
 * Puts every SpriteRenderer in this object and its children, inactive ones included, on the
 * MapObject sorting layer, also in the editor; a particle renderer is set only where no
 * SpriteRenderer exists.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MapObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SetSortingLayerName();
	}

	private void SetSortingLayerName()
	{
		Transform[] trans = transform.GetComponentsInChildren<Transform>(true);
		for(int i=0;i<trans.Length;i++)
		{
			if(trans[i].gameObject.GetComponent<SpriteRenderer>()!=null)
			{
				trans[i].gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "MapObject";
			}
			else if(trans[i].gameObject.particleSystem!=null)
			{
				trans[i].gameObject.particleSystem.renderer.sortingLayerName = "MapObject";
			}
		}
	}
}
