/*
 * Scene controller for one level: it loads saved progress, spawns the level's map and optional
 * boss, and receives the listener callbacks of the character, top bar, joystick, boss, end point,
 * bonus layer and dialog. Reaching the end or killing the boss starts the bonus, whose end leads
 * to the win dialog; losing all hearts or touching the dead line leads to game over. Pause, win
 * and game over freeze time with timeScale 0, and the dialog's result codes restore it.
 */
using UnityEngine;
using System.Collections;

public class GameScreen : MonoBehaviour,BonusLayer.IBonusLayerListener,Boss.IBossListener,Dialog.IDialogListener
	, End.IEndListener
	, Character.ICharacterListener
	, MyJoystick.IMyJoystickListener
	, TopLayer.ITopLayerListener
{
	public MapCreator mapCreator;
	Map map;
	public Character character;

	public BonusLayer bonusLayer;
	public TopLayer topLayer;
	public GameObject[] bossPrefabs;
	public MyJoystick myJoystick;
	public BackGround backGround;
	public Dialog dialog;
	void Awake()
	{
		Data.Init();
		Attr.heart = Data.GetData(Data.KEY_HEART);
		Attr.gold = Data.GetData(Data.KEY_GOLD);
		Attr.goldGift = Data.GetData(Data.KEY_GIFT);
		Attr.level = Data.GetData(Data.KEY_LEVEL);
		// A stored heart count of 0 is treated as unset, so a first run or a reset starts with one
		// heart and saves it.
		if(Attr.heart==0)
		{
			Attr.heart = 1;
			Data.SetData(Data.KEY_HEART,Attr.heart);
			Data.Save();
		}
		// Attr.level picks the map prefab, e.g. level 5 loads Maps/Map5; it must be at least 1
		// because the boss table below is indexed with level minus one.
		GameObject goMap = Instantiate(Resources.Load<GameObject>("Maps/Map"+Attr.level)) as GameObject;
		goMap.name = "Map";
		map = goMap.GetComponent<Map>();
	}

	// Use this for initialization
	void Start () {

		character.addCharacterListener(this);
		topLayer.addTopLayerListener(this);

		bonusLayer.addListener(this);
		// CreateObjects must run first: it sets startPlayer, bossPosition and the end point that
		// the following lines read.
		mapCreator.CreateObjects(map.objectLayer);

		character.transform.position = mapCreator.startPlayer;
		mapCreator.addEndListener(this);

		myJoystick.addMyJoystickListener(this);
		dialog.addDialogListener(this);

		backGround.Init(Attr.level);
		topLayer.setParticle(backGround.typeIndex);
		topLayer.Init(Attr.heart,Attr.gold,Attr.goldGift,Attr.level);

		// One entry per level 1 to 32; 0 means no boss, otherwise the value minus one picks the
		// boss prefab and its hp, e.g. level 4 holds 1, giving bossPrefabs[0] with 20 hp.
		int[] enemySeq = {0, 0, 0, 1,  2, 3, 2, 4,   0, 1, 0, 2,   0, 0, 0, 3,   0, 0, 0, 3,   0, 0, 0, 3,   0, 0, 0, 3,  0, 0, 0, 4};
		if(enemySeq[Attr.level-1]>0)
		{
			CreateBoss(mapCreator.bossPosition,enemySeq[Attr.level-1]-1);
		}

		map.setPlayerForBossLand(character.gameObject.transform);

		SoundManager.EnableMusic(SoundManager.MusicEnabled, backGround.musicName);
	}

	public void End_Finished(Vector3 position)
	{
		bonusLayer.StartBonus(position);
	}

	public void BonusLayer_Finished()
	{
		myJoystick.SetActive(false);
		NextLevel();
	}

	private void CreateBoss(Vector3 bossPosition,int index)
	{
		int[] energys = {20,30,40,50};
		GameObject goBoss = Instantiate(bossPrefabs[index]) as GameObject;
		goBoss.transform.position = bossPosition;
		Boss boss = goBoss.GetComponent<Boss>();
		boss.hp = energys[index];
		boss.setPlayer(character.gameObject.transform);
		boss.addBossListener(this);
	}

	public void Boss_Attacked()
	{
		character.HurtByStone();
	}

	public void Boss_Dead(Vector3 bossPosition)
	{
		character.gun.effectLayer.addDieEffect(bossPosition);
		bonusLayer.StartBonus(bossPosition);
	}

	public void Character_Hurt()
	{
		topLayer.PlayerBeHurt();
	}
	
	public void TopLayer_GameOver()
	{
		Collider2D[] colliders = character.gameObject.GetComponents<Collider2D>();
		for(int i=0;i<colliders.Length;i++)
		{
			colliders[i].enabled = false;
		}
		myJoystick.SetActive(false);
		StartCoroutine(GameOver());
	}

	private IEnumerator GameOver()
	{
		// WaitForSeconds uses scaled time, so the two-second delay completes before timeScale is
		// set to 0 below.
		yield return new WaitForSeconds(2.0f);
		SoundManager.EnableMusic(false, backGround.musicName);
		SoundManager.PlaySound("lose");
		// Losing clears gold and gift and resets hearts to one, but keeps the saved level.
		Data.SetData(Data.KEY_GOLD,0);
		Data.SetData(Data.KEY_HEART,1);
		Data.SetData(Data.KEY_GIFT,0);
		Data.Save();
		Time.timeScale = 0.0f;
		dialog.Show(Dialog.DialogType.GAMEOVER);
		BridgeHelper.setAdVisibility(false,true);
	}

	private void NextLevel()
	{
		SoundManager.EnableMusic(false, backGround.musicName);
		SoundManager.PlaySound("win");
		// The level is saved before the win dialog, so reloading the game scene starts the next
		// map. The last level (32) has no next map, so winning it saves it again.
		if(Attr.level<32)
		{
			Attr.level += 1;
		}
		Data.SetData(Data.KEY_LEVEL,Attr.level);
		Data.Save();
		Time.timeScale = 0.0f;
		dialog.Show(Dialog.DialogType.WIN);
		BridgeHelper.setAdVisibility(false,true);
	}

	public void Character_AddCoin()
	{
		topLayer.AddCoin();
	}

	public void Character_CollisionDeadLine()
	{
		Collider2D[] colliders = character.gameObject.GetComponents<Collider2D>();
		for(int i=0;i<colliders.Length;i++)
		{
			colliders[i].enabled = false;
		}
		myJoystick.SetActive(false);
		StartCoroutine(GameOver());
	}

	public void MyJoystick_Pause()
	{
		SoundManager.EnableMusic(false, backGround.musicName);
		Time.timeScale = 0.0f;
		dialog.Show(Dialog.DialogType.PAUSE);
		BridgeHelper.setAdVisibility(false,true);
	}

	public void Dialog_ButtonClicked(int buttonIndex)
	{
		switch(buttonIndex)
		{
		case 0:
			SoundManager.EnableMusic(SoundManager.MusicEnabled, backGround.musicName);
			dialog.gameObject.SetActive(false);
			myJoystick.SetActive(true);
			Time.timeScale = 1.0f;
			break;
		// Time.timeScale is global and survives scene loads, so it is reset to 1 before each load,
		// otherwise the new scene would start frozen.
		case 1:
			Time.timeScale = 1.0f;
			Application.LoadLevel("GameScreen");
			break;
		case 2:
			Time.timeScale = 1.0f;
			Application.LoadLevel("GameScreen");
			break;
		case 3:
			Time.timeScale = 1.0f;
			Application.LoadLevel("MainMenu");
			break;
		}
	}

}
