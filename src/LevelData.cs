/*
 * Holds one level's settings as an asset: unit and mission type, placement indices, start delay,
 * level time and per-wave enemy counts.
 */
using UnityEngine;

public class LevelData : ScriptableObject {
	
	public UnitType unitType;
	public MissionType missionType;
	
	[Range(0f, 7f)]
	public int SADLevelPosition;
	
	[Range(0f, 6f)]
	public int PABLevelPosition;
	public int PABStartEnemyCount;
	public int PABEscapeCount;
	
	[Range(1f, 10f)]
	public float startDelay;
	
	public float levelTime;
	
	public int[] enemyCount;
	
	public enum UnitType
    {
        Cops,
        Gangsters
    }

    public enum MissionType
    {
        StandAndDeliver,
        PointAtoB
    }
}
