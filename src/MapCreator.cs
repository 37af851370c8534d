/*
 * Turns the placeholder children of a map's object layer into live objects. CreateObjects walks
 * the children and CreateObject dispatches on each child's name: most cases instantiate a prefab
 * under this object at the placeholder position, sometimes raised by a fixed offset, rename it and
 * destroy the placeholder. Start and boss placeholders only record positions for GameScreen,
 * relive placeholders are just removed, and the end placeholder is kept while its new End
 * component is stored for addEndListener. Names not in the switch leave the placeholder untouched.
 */
using UnityEngine;

public class MapCreator : MonoBehaviour {

	public GameObject coinPrefab;
	public GameObject snailPrefab;
	public GameObject eggPrefab;
	public GameObject rockPrefab;
	public GameObject firePrefab;
	public GameObject stonePrefab;
	public GameObject spiderPrefab;
	public GameObject snakePrefab;
	public GameObject frogPrefab1;
	public GameObject frogPrefab2;
	public GameObject springsPrefab;
	public GameObject crowPrefab;
	public GameObject rabbitPrefab;
	public GameObject fishPrefab1;
	public GameObject fishPrefab2;
	public GameObject batPrefab;
	public GameObject slimePrefab;
	public GameObject thornPrefab;
	public GameObject fishflyPrefab;
	public GameObject monkeyPrefab;
	public GameObject endPrefab;
	public GameObject[] bridgePrefabs;
	/// <summary>
	/// Set only when a start or boss placeholder is met; otherwise they keep their default of
	/// Vector3.zero.
	/// </summary>
	public Vector3 startPlayer{get;set;}
	public Vector3 bossPosition{get;set;}
	End endPoint;
	/// <summary>
	/// 1-based bridge style for the current level, chosen once per CreateObjects call.
	/// </summary>
	int bri;

	public void CreateObjects(Transform tran)
	{
		// One entry per level 1 to 32, each selecting bridgePrefabs[value-1]; e.g. level 6 holds
		// 3, so every bridge on that map uses bridgePrefabs[2] and is named bridge3.
		int[] bridgeSeq = {1,1,1,1,    2,3,2,3,    4,3,1,1,   1,3,4,3,   1,4,3,2,    1,3,2,4,  1,3,2,4,  1,3,1,4};
		bri = bridgeSeq[Attr.level-1];
		
		// Destroy is deferred to the end of the frame, so removing placeholders inside the loop
		// leaves childCount and GetChild(i) unchanged while iterating.
		for(int i=0;i<tran.childCount;i++)
		{
			CreateObject(tran.GetChild(i).gameObject.name,tran.GetChild(i));
		}
	}

	private void CreateCoin(Transform trans)
	{
		GameObject goCoin = Instantiate(coinPrefab) as GameObject;
		// Spawned objects get fixed short names because other code matches on them, such as Axe's
		// trigger check for rock, thorn and springs.
		goCoin.name = "coin";
		goCoin.transform.parent = transform;
		goCoin.transform.position = trans.position;
		Destroy(trans.gameObject);
	}
	
	void CreateSnail(Transform trans)
	{
		GameObject goSnail = Instantiate(snailPrefab) as GameObject;
		goSnail.name = "snail";
		goSnail.transform.parent = transform;
		goSnail.transform.position = trans.position+Vector3.up;
		Destroy(trans.gameObject);
	}

	void CreateEgg(Transform trans)
	{
		GameObject goEgg = Instantiate(eggPrefab) as GameObject;
		goEgg.name = "egg";
		goEgg.transform.parent = transform;
		goEgg.transform.position = trans.position;
		Destroy(trans.gameObject);
	}

	void CreateRock(Transform trans)
	{
		GameObject goRock = Instantiate(rockPrefab) as GameObject;
		goRock.name = "rock";
		goRock.transform.parent = transform;
		goRock.transform.position = trans.position;
		Destroy(trans.gameObject);
	}

	void CreateFire(Transform trans)
	{
		GameObject goFire = Instantiate(firePrefab) as GameObject;
		goFire.name = "fire";
		goFire.transform.parent = transform;
		goFire.transform.position = trans.position+Vector3.up;
		Destroy(trans.gameObject);
	}
	
	void CreateStoneRotation(Transform trans)
	{
		GameObject goStone = Instantiate(stonePrefab) as GameObject;
		// Named stone, not rock, so Axe's StartsWith("rock") check does not bounce off it.
		goStone.transform.name = "stone";
		goStone.transform.parent = transform;
		goStone.transform.position = trans.position+Vector3.up;
		Destroy(trans.gameObject);
	}
	
	void CreateSpider(Transform trans)
	{
		GameObject goSpider = Instantiate(spiderPrefab) as GameObject;
		goSpider.name = "spider";
		goSpider.transform.parent = transform;
		goSpider.transform.position = trans.position+Vector3.up*1.5f;
		Destroy(trans.gameObject);
	}

	void CreateSnake(Transform trans)
	{
		GameObject goSnake = Instantiate(snakePrefab) as GameObject;
		goSnake.name = "snake";
		goSnake.transform.parent = transform;
		goSnake.transform.position = trans.position+Vector3.up*2.0f;
		Destroy(trans.gameObject);
	}
	
	void CreateFrog(Transform trans)
	{
		// Random.Range with integer bounds excludes the upper one, so it yields 0 or 1 and each
		// frog prefab has an even chance.
		GameObject goFrog = Instantiate(Random.Range(0,2)==0?frogPrefab1:frogPrefab2) as GameObject;
		goFrog.name = "frog";
		goFrog.transform.parent = transform;
		goFrog.transform.position = trans.position+Vector3.up*2.0f;
		Destroy(trans.gameObject);
	}
	
	void CreateBridge(Transform trans)
	{
		// bridgePrefabs must hold at least as many entries as the highest value in bridgeSeq, here
		// four.
		GameObject goBridge = Instantiate(bridgePrefabs[bri-1]) as GameObject;
		goBridge.name = "bridge"+bri;
		goBridge.transform.parent = transform;
		// The offset is added to the placeholder's position, shifting each bridge right by 1.28
		// and down by 0.32.
		goBridge.transform.position = trans.position+new Vector3(1.28f,-0.32f,0);
		Destroy(trans.gameObject);
	}

	void CreateSprings(Transform trans)
	{
		GameObject goSprings = Instantiate(springsPrefab) as GameObject;
		goSprings.name = "springs";
		goSprings.transform.parent = transform;
		goSprings.transform.position = trans.position+Vector3.up*2.0f;
		Destroy(trans.gameObject);
	}

	void CreateCrow(Transform trans)
	{
		GameObject goCrow = Instantiate(crowPrefab) as GameObject;
		goCrow.name = "crow";
		goCrow.transform.parent = transform;
		goCrow.transform.position = trans.position;
		Destroy(trans.gameObject);
	}

	void CreateRabbit(Transform trans)
	{
		GameObject goRabbit = Instantiate(rabbitPrefab) as GameObject;
		goRabbit.name = "rabbit";
		goRabbit.transform.parent = transform;
		goRabbit.transform.position = trans.position+Vector3.up;
		Destroy(trans.gameObject);
	}

	void CreateFish(Transform trans)
	{
		GameObject goFish = Instantiate(Random.Range(0,2)==0?fishPrefab1:fishPrefab2) as GameObject;
		goFish.name = "fish";
		goFish.transform.parent = transform;
		goFish.transform.position = trans.position;
		Destroy(trans.gameObject);
	}

	void CreateBat(Transform trans)
	{
		GameObject goBat = Instantiate(batPrefab) as GameObject;
		goBat.name = "bat";
		goBat.transform.parent = transform;
		goBat.transform.position = trans.position;
		Destroy(trans.gameObject);
	}

	void CreateSlime(Transform trans)
	{
		GameObject goSlime = Instantiate(slimePrefab) as GameObject;
		goSlime.name = "slime";
		goSlime.transform.parent = transform;
		goSlime.transform.position = trans.position;
		Destroy(trans.gameObject);
	}

	void CreateThorn(Transform trans)
	{
		GameObject goThorn = Instantiate(thornPrefab) as GameObject;
		goThorn.name = "thorn";
		goThorn.transform.parent = transform;
		goThorn.transform.position = trans.position;
		Destroy(trans.gameObject);
	}
	
	void CreateFishFly(Transform trans)
	{
		GameObject goFishFly = Instantiate(fishflyPrefab) as GameObject;
		goFishFly.name = "fishfly";
		goFishFly.transform.parent = transform;
		goFishFly.transform.position = trans.position;
		Destroy(trans.gameObject);
	}
	
	void CreateMonkey(Transform trans)
	{
		GameObject goMonkey = Instantiate(monkeyPrefab) as GameObject;
		goMonkey.name = "monkey";
		goMonkey.transform.parent = transform;
		goMonkey.transform.position = trans.position;
		Destroy(trans.gameObject);
	}

	/// <summary>
	/// The placeholder is not destroyed here, and if a map has more than one end placeholder only
	/// the last one's component is kept.
	/// </summary>
	void CreateEnd(Transform trans)
	{
		GameObject goEnd = Instantiate(endPrefab) as GameObject;
		goEnd.name = "end";
		goEnd.transform.parent = transform;
		goEnd.transform.position = trans.position;
		endPoint = goEnd.GetComponent<End>();
	}
	
	/// <summary>
	/// Names are matched exactly and case-sensitively against the placeholder's GameObject name.
	/// </summary>
	private void CreateObject(string name,Transform tran)
	{
		switch(name)
		{
		case "coin":
			CreateCoin(tran);
			break;
		case "egg":
			CreateEgg(tran);
			break;
		case "snail":
			CreateSnail(tran);
			break;
		case "rock":
			CreateRock(tran);
			break;
		case "fire":
			CreateFire(tran);
			break;
		case "start":
			startPlayer = tran.position;
			Destroy(tran.gameObject);
			break;
		case "rock_ro":
			CreateStoneRotation(tran);
			break;
		case "spider":
			CreateSpider(tran);
			break;
		case "snake":
			CreateSnake(tran);
			break;
		case "frog":
			CreateFrog(tran);
			break;
		case "bridge":
			CreateBridge(tran);
			break;
		case "springs":
			CreateSprings(tran);
			break;
		case "crow":
			CreateCrow(tran);
			break;
		case "rabbit":
			CreateRabbit(tran);
			break;
		case "fish":
			CreateFish(tran);
			break;
		case "bat":
			CreateBat(tran);
			break;
		case "slime":
			CreateSlime(tran);
			break;
		case "thorn":
			CreateThorn(tran);
			break;
		case "fishfly":
			CreateFishFly(tran);
			break;
		case "monkey":
			CreateMonkey(tran);
			break;
		case "relive":
			Destroy(tran.gameObject);
			break;
		case "end":
			CreateEnd(tran);
			break;
		case "boss":
			bossPosition = tran.position;
			Destroy(tran.gameObject);
			break;
		}
	}

	/// <summary>
	/// Must be called after CreateObjects; a map with no end placeholder gets no listener and
	/// raises no error.
	/// </summary>
	public void addEndListener(End.IEndListener endListener)
	{
		if(endPoint!=null)
		{
			endPoint.addEndListener(endListener);
		}
	}
}
