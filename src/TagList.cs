/*
 * Holds the tag strings that code compares with collider tags, as EndGameSensor does.
 */
using UnityEngine;

public class TagList {
	
	public static string ITEM ="Item";
	public static string ENEMY = "Enemy";
	public static string PLAYER = "Player";
	public static string PLAYER_WHEEL = "PlayerWheel";
}
