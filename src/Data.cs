/*
 * Wraps PlayerPrefs integer storage under fixed keys for first play, hearts, gold, gift and level.
 */
using UnityEngine;

public class Data
{
	
	//PlayerPrefs是游戏引擎里自带的一个方法，主要用于保存数据
	//第一次玩游戏
	public const string KEY_FIRST = "first";
	//心
	public const string KEY_HEART = "heart";
	//金币
	public const string KEY_GOLD = "gold";
	//礼物
	public const string KEY_GIFT = "gift";
	//等级
	public const string KEY_LEVEL = "level";
	
	public static void Init()
	{
		
		// Each key is rewritten with its stored value or its default (hearts 3, level 1, others
		// 0), so saved progress is kept and missing keys are filled.
		PlayerPrefs.SetInt(KEY_FIRST,PlayerPrefs.GetInt(KEY_FIRST,0));
		PlayerPrefs.SetInt(KEY_HEART,PlayerPrefs.GetInt(KEY_HEART,3));
		PlayerPrefs.SetInt(KEY_GOLD,PlayerPrefs.GetInt(KEY_GOLD,0));
		PlayerPrefs.SetInt(KEY_GIFT,PlayerPrefs.GetInt(KEY_GIFT,0));
		PlayerPrefs.SetInt(KEY_LEVEL,PlayerPrefs.GetInt(KEY_LEVEL,1));
		PlayerPrefs.Save();
	}
	
	public static int GetData(string key)
	{
		// Without a default, a missing key reads as 0.
		return PlayerPrefs.GetInt(key);
	}
	
	public static void SetData(string key,int value)
	{
		// The value stays in memory until Save writes it.
		PlayerPrefs.SetInt(key,value);
	}
	
	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
