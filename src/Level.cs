using UnityEngine;

/// <summary>
/// One entry of the level select: its shown name and the saved best score and time.
/// </summary>
[System.Serializable]
public class Level {
	public string name;
	public float bestScore;
	public float bestTime;
}
