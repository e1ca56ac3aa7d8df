// One enemy group of EnemySpawnerScriptCSS.swarm, set in the inspector; nothing reads it.
[System.Serializable]
public class group {
}
