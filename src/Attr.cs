/*
 * Static fields hold the level, hearts and gold that other classes read.
 */
using UnityEngine;


public class Attr{
    
	public static int level = 1;
	public static int heart = 3;
	public static int gold = 0;
	
	//宝箱内部的金币数
	public static int goldGift = 0;

}
