/*
 * Shows the hearts, gold, gift and level counts. AddCoin and PlayerBeHurt change the counts in
 * Attr, update the text and save through Data each time. setParticle shows only the weather
 * particle at the given index.
 */
using UnityEngine;

public class TopLayer : MonoBehaviour {
	public interface ITopLayerListener{
		void TopLayer_GameOver();
	}

	public TextMesh heartText;
	public TextMesh goldText;
	public TextMesh giftText;
	public TextMesh levelText;
	// One weather particle for each background type.
	public GameObject[] particles;
	ITopLayerListener topLayerListener;

	public void addTopLayerListener(ITopLayerListener topLayerListener){
		this.topLayerListener = topLayerListener;
	}

	public void Init(int heart,int gold,int gift,int level){
		heartText.text = heart.ToString();
		goldText.text = gold.ToString();
		giftText.text = gift.ToString();
		levelText.text = level.ToString();
	}

	public void AddCoin(){
		Attr.gold ++;
		goldText.text = Attr.gold.ToString();
		Data.SetData(Data.KEY_GOLD,Attr.gold);
		Data.Save();
	}

	public void PlayerBeHurt(){
		// Hearts never drop below 0, and game over is reported once, on the step from 1 to 0.
		if(Attr.heart <= 0){
			return;
		}
		Attr.heart --;
		heartText.text = Attr.heart.ToString();
		Data.SetData(Data.KEY_HEART,Attr.heart);
		Data.Save();
		if(Attr.heart == 0 && topLayerListener != null){
			topLayerListener.TopLayer_GameOver();
		}
	}

	public void setParticle(int typeIndex){
		for(int i = 0; i < particles.Length; i++){
			particles[i].SetActive(i == typeIndex);
		}
	}
}
