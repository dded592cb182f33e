/*
 * Declares serializable data for levels, waves and enemy placements. Each constructor creates its
 * list, so a new instance starts with an empty list rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDataInfor : ScriptableObject {
	public string Name;
    public List<SceneInfor> Scenes;

    public LevelDataInfor() {
		Scenes = new List<SceneInfor>();
	}
}

[System.Serializable]
public class WaveInfor {
    public int WaveIndex;
    public WaveType Type;
    public List<EnemyInfor> Enemies;
    public float StartTime;
    public bool IsBossWave;

    public WaveInfor() {
        Enemies = new List<EnemyInfor>();
    }
}

[System.Serializable]
public class EnemyInfor {
    public EnemyType Type;
    public Vector3 Position;
}
