/*
 * Asset that lists, for each age, a block sprite per level and a tile sprite; it is loaded from
 * Resources on the first Instance access.
 */
using UnityEngine;

[System.Serializable]
public class LevelConfig
{
    public Sprite[] Level;
    public Sprite TileType;
}
public class AgesSetting : ScriptableObject 
{
	private static AgesSetting instance;
    public LevelConfig[] Ages;
	public static AgesSetting Instance {
		get {
			if (instance == null) {
				instance = Resources.Load<AgesSetting>("AgesSetting");
			}
			return instance;
		}
	}
}
