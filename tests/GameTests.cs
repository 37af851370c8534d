/*
 * Plays the example's game scene from typed input lines and checks the HUD, saved progress,
 * movement, weapons, enemies, dialogs and effects. Start redirects Console.Error, clears and seeds
 * PlayerPrefs, resets the time scale and builds the scene. Each test then drives the scene with
 * Play and reads state from GameScene.screen and GameObject.Find. Sound and ad calls are checked
 * in the captured console text, and saving in the PlayerPrefs.txt file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's GameScreen scene with typed lines, as the example does.
public class GameTests
{
	/// <summary>
	/// Collects what is written to Console.Error, such as the sound lines; xUnit makes a new
	/// instance for each test, so each test starts with an empty writer.
	/// </summary>
	readonly StringWriter console = new StringWriter();

	/// <summary>
	/// Seeding runs after DeleteAll and before GameScene.Start, so the scene starts from the given
	/// keys. The time scale is static and the pause dialog sets it to 0, so it is put back to 1
	/// here.
	/// </summary>
	GameScreen Start(params (string key, int value)[] saved)
	{
		Console.SetError(console);
		PlayerPrefs.DeleteAll();
		foreach ((string key, int value) in saved)
		{
			PlayerPrefs.SetInt(key, value);
		}
		Time.timeScale = 1;
		GameScene.Start();
		return GameScene.screen;
	}

	static void Play(params string[] lines) => Array.ForEach(lines, GameScene.Play);
	static Transform Hero => GameScene.screen.character.transform;
	static void Put(float x) => Hero.position = new Vector3(x, 0.9f, 0);
	/// <summary>
	/// Names the shown dialog by its title sprite, or gives null while the dialog object is
	/// inactive.
	/// </summary>
	static string Dialog => GameScene.screen.dialog.gameObject.activeSelf ? GameScene.screen.dialog.title.GetComponent<SpriteRenderer>().sprite.name : null;

	/// <summary>
	/// Builds a trigger banana two units to the hero's right; the physics step sends trigger
	/// messages to both sides, so the hero is hit once a step runs.
	/// </summary>
	static void ThrowBanana()
	{
		GameObject banana = new GameObject("banana");
		banana.AddComponent<Banana>();
		banana.AddComponent<BoxCollider2D>().isTrigger = true;
		banana.transform.position = Hero.position + new Vector3(2, 0, 0);
	}

	[Fact]
	public void ALevelStartsFromSeededProgress()
	{
		GameScreen screen = Start();
		Assert.Equal(new[] { "3", "0", "0", "1" }, new[] { screen.topLayer.heartText.text, screen.topLayer.goldText.text, screen.topLayer.giftText.text, screen.topLayer.levelText.text });
		Assert.Equal(3, PlayerPrefs.GetInt(Data.KEY_HEART));
		Assert.Equal(1, Hero.position.x);
		Assert.Null(GameObject.Find("start"));
		Assert.Equal("MapCreator", GameObject.Find("coin").transform.parent.gameObject.name);
		Assert.Null(GameObject.Find("boss1"));
		Assert.True(screen.backGround.backGrounds[0].activeSelf && !screen.backGround.backGrounds[1].activeSelf);
		Assert.True(screen.topLayer.particles[0].activeSelf);
		Assert.Contains("sound: play forest (loop)", console.ToString());
	}

	[Fact]
	public void AStoredZeroHeartsIsRaisedToOneAndABossLevelMakesItsBoss()
	{
		Start((Data.KEY_HEART, 0), (Data.KEY_LEVEL, 8));
		Assert.Equal("1", GameScene.screen.topLayer.heartText.text);
		Assert.Equal(1, PlayerPrefs.GetInt(Data.KEY_HEART));
		Assert.Equal(50, GameObject.Find("boss4").GetComponent<Boss>().hp);
	}

	[Fact]
	public void DataSeedsMissingValuesKeepsStoredOnesAndSaves()
	{
		PlayerPrefs.DeleteAll();
		Data.SetData(Data.KEY_GOLD, 7);
		Data.Init();
		Assert.Equal(7, Data.GetData(Data.KEY_GOLD));
		Assert.Equal(3, Data.GetData(Data.KEY_HEART));
		Assert.Equal(1, Data.GetData(Data.KEY_LEVEL));
		Assert.Contains("gold=7", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void TheControlsRunJumpAndTurnTheHeroAndTheCameraFollows()
	{
		Start();
		Play("right", "wait 1");
		// From x 1, one second of running ends between 6 and 6.3, about 5 units per second, with
		// the camera kept 1.5 units ahead.
		Assert.InRange(Hero.position.x, 6, 6.3f);
		Assert.Equal(Hero.position.x + 1.5f, Camera.main.transform.position.x, 3);
		Assert.True(GameScene.screen.character.leafLayer.transform.childCount > 0);
		Play("left", "stop", "jump", "wait 0.3");
		Assert.Equal(-1, Hero.localScale.x);
		Assert.True(Hero.position.y > 2);
		Play("wait 2");
		Assert.True(GameScene.screen.character.isGrounded);
	}

	[Fact]
	public void AnAxeSpinsFliesAndIsGoneAfterThreeSecondsAndARemovedEnemyGetsADieEffect()
	{
		Start();
		Play("fire", "wait 1");
		GameObject axe = GameObject.Find("axe");
		// Thrown from x 1, the axe covers 8.5 to 9 units in its first second.
		Assert.InRange(axe.transform.position.x, 9.5f, 10);
		Assert.NotEqual(0, axe.transform.rotation.eulerAngles.z);
		axe.GetComponent<Axe>().EnemyRemoved(new Vector3(3, 1, 0));
		Play("wait 2");
		Assert.Null(GameObject.Find("axe"));
		Transform effectLayer = GameScene.screen.character.gun.effectLayer.transform;
		Assert.Equal(3, effectLayer.GetChild(0).position.x);
		Assert.NotNull(effectLayer.GetChild(0).GetComponent<DieEffect>());
	}

	[Fact]
	public void AnAxeOffARockTurnsBackAtAThirdOfItsSpeed()
	{
		Start();
		Put(12.5f);
		Play("fire", "wait 0.2");
		Transform axe = GameObject.Find("axe").transform;
		float x = axe.position.x;
		Play("wait 0");
		// Placed at 12.5, the axe meets the rock within 0.2 s; one more frame moves it left by 8/3
		// units per second times the frame length.
		Assert.Equal(-8f / 3 * Host.frameLength, axe.position.x - x, 3);
	}

	[Fact]
	public void CoinsAddGoldOnTheHudAndAreSaved()
	{
		Start();
		// Running right for 1.4 s from x 1 picks up three coins.
		Play("right", "wait 1.4");
		Assert.Equal("3", GameScene.screen.topLayer.goldText.text);
		Assert.Contains("gold=3", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void BananasAndTheBossCostAHeartEachAndTheLastEndsTheGame()
	{
		Start((Data.KEY_LEVEL, 4));
		ThrowBanana();
		// The banana costs one of three hearts and knocks the hero back below x 1. Standing at the
		// boss then costs a second heart within three seconds and the last within five more.
		Play("wait 0.5");
		Assert.Equal("2", GameScene.screen.topLayer.heartText.text);
		Assert.True(Hero.position.x < 1);
		Put(GameObject.Find("boss1").transform.position.x);
		Play("wait 3");
		Assert.Equal("1", GameScene.screen.topLayer.heartText.text);
		Play("wait 3", "wait 2");
		Assert.Equal("0", GameScene.screen.topLayer.heartText.text);
		Assert.Equal("gameover", Dialog);
	}

	[Fact]
	public void FallingIntoThePitEndsTheGame()
	{
		Start();
		// At x 11 the hero falls into the pit; within one second the joystick hides, and within
		// three the game over dialog shows.
		Put(11);
		Play("wait 1");
		Assert.False(GameScene.screen.myJoystick.gameObject.activeSelf);
		Play("wait 2");
		Assert.Equal("gameover", Dialog);
	}

	[Fact]
	public void GameOverAfterTwoSecondsClearsGoldGiftAndHeartsAndKeepsTheLevel()
	{
		Start((Data.KEY_LEVEL, 3), (Data.KEY_GOLD, 5), (Data.KEY_GIFT, 2), (Data.KEY_HEART, 1));
		ThrowBanana();
		// With one heart the banana ends the game, but the dialog waits two seconds: none at 1.8
		// s, shown by 2.3 s.
		Play("wait 1.8");
		Assert.Null(Dialog);
		Play("wait 0.5", "dialog 0");
		Assert.Equal("gameover", Dialog);
		// Game over clears gold and gift, stores one heart and keeps level 3; dialog button 1
		// restarts that level at a time scale of 1.
		Assert.Equal((0, 0, 1, 3), (PlayerPrefs.GetInt(Data.KEY_GOLD), PlayerPrefs.GetInt(Data.KEY_GIFT), PlayerPrefs.GetInt(Data.KEY_HEART), PlayerPrefs.GetInt(Data.KEY_LEVEL)));
		Play("dialog 1");
		Assert.Equal(("3", "1", 1f), (GameScene.screen.topLayer.levelText.text, GameScene.screen.topLayer.heartText.text, Time.timeScale));
	}

	[Fact]
	public void TheBossRunsBlinksWhenHitAndDiesIntoTheBonus()
	{
		Start((Data.KEY_LEVEL, 4), (Data.KEY_HEART, 9));
		Boss boss = GameObject.Find("boss1").GetComponent<Boss>();
		Put(312);
		// Placed at 312, the axe reaches the boss within 0.3 s; one hit leaves 19 hp and zeroes
		// the sprite's green channel.
		Play("fire", "wait 0.3");
		Assert.Equal(19, boss.hp);
		Assert.Equal(0, boss.GetComponent<SpriteRenderer>().color.g);
		Play("wait 3");
		Assert.Equal("Attack_Run", boss.GetComponent<Animator>().state);
		for (int i = 0; i < 19; i++)
		{
			Play("fire", "wait 0.3");
		}
		Assert.False(boss.gameObject.activeSelf);
		Assert.Equal(1, GameScene.screen.character.gun.effectLayer.transform.childCount);
		Assert.True(GameScene.screen.bonusLayer.gameObject.activeSelf);
	}

	[Fact]
	public void TheEndDropsTheBonusAndSixSecondsLaterSavesTheNextLevelAndShowsTheWinDialog()
	{
		Start();
		Put(318);
		// Times after the stop add up: at 3 s the bonus has dropped to y 1, at 5.8 s there is
		// still no dialog, and at 6.4 s the win dialog shows with level 2 saved.
		Play("right", "wait 0.3", "stop", "wait 3");
		Transform bonus = GameScene.screen.bonusLayer.transform;
		Assert.Equal(1, bonus.GetChild(0).position.y, 3);
		Play("wait 2.5");
		Assert.Null(Dialog);
		Play("wait 0.6");
		Assert.Equal("win", Dialog);
		Assert.Equal(2, PlayerPrefs.GetInt(Data.KEY_LEVEL));
		Play("dialog 0");
		Assert.Equal("2", GameScene.screen.topLayer.levelText.text);

		// The last level has no next map, so winning it keeps it.
		Start((Data.KEY_LEVEL, 32), (Data.KEY_HEART, 9));
		Put(318);
		Play("right", "wait 0.3", "stop", "wait 6.2");
		Assert.Equal(("win", 32), (Dialog, PlayerPrefs.GetInt(Data.KEY_LEVEL)));
		Play("dialog 0");
		Assert.Equal("32", GameScene.screen.topLayer.levelText.text);
	}

	[Fact]
	public void ThePauseDialogResumesRestartsAndLeavesForTheMainMenuWithAdsHidden()
	{
		GameScreen first = Start();
		Play("pause");
		// Pausing sets the time scale to 0 and logs the ads call; button 0 resumes, button 1
		// builds a new screen, and button 2 loads MainMenu.
		Assert.Equal(("pause", 0f), (Dialog, Time.timeScale));
		Assert.Contains("ads: setAdVisibility(False, True)", console.ToString());
		Play("dialog 0");
		Assert.Equal((null, 1f), (Dialog, Time.timeScale));
		Play("pause", "dialog 1");
		Assert.NotSame(first, GameScene.screen);
		Play("pause", "dialog 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheWeatherParticleRampsUpHoldsAndFades()
	{
		Start();
		ParticleSystem particle = GameScene.screen.topLayer.particles[0].GetComponent<ParticleSystem>();
		// Emission is 10 at 4.4 s, 200 at 10.4 s and back to 10 at 26.4 s of play.
		Play("wait 4.4");
		Assert.Equal(10, particle.emissionRate);
		Play("wait 6");
		Assert.Equal(200, particle.emissionRate);
		Play("wait 16");
		Assert.Equal(10, particle.emissionRate);
	}

	[Fact]
	public void MapObjectsGetTheirSortingLayerAndTheBossLandShowsOnceTheHeroReachesIt()
	{
		Start();
		Assert.Equal("MapObject", GameObject.Find("ground").GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Null(GameObject.Find("bossLand"));
		Put(309);
		// wait 0 advances a single frame, which is enough for the boss land to appear once the
		// hero stands at 309.
		Play("wait 0");
		Assert.NotNull(GameObject.Find("bossLand"));
	}
}
