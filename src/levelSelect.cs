using UnityEngine;

public class levelSelect : MonoBehaviour {
	
	public int level = 1;
	public TextMesh scoreText;
	public TextMesh timeText;
	public TextMesh nameText;
	
	public float bestTime;
	
	public Level[] levels;
	
	void Start () {
		// Indices 1 to 3 load saved values, so levels needs at least four entries.
		for(int i = 1; i <= 3; i++)
		{
		levels[i].bestScore = PlayerPrefs.GetFloat("BestScore" + (i == 1 ? "Submarine" : i == 2 ? "Robot" : "Jetpack"));
		levels[i].bestTime = PlayerPrefs.GetFloat("BestTime" + (i == 1 ? "Submarine" : i == 2 ? "Robot" : "Jetpack"));
		}
	}
	
	void UpdateValues()
	{
		// bestTime is in seconds: 75.5 shows as 01m:15s:500ms.
		System.TimeSpan t = System.TimeSpan.FromSeconds(levels[level].bestTime);
		timeText.text = "Best Time: " + string.Format("{0:D2}m:{1:D2}s:{2:D3}ms",t.Minutes,t.Seconds, t.Milliseconds);
		scoreText.text = "Score: " + levels[level].bestScore;
		nameText.text = levels[level].name;
	}
	// Update is called once per frame
	void Update () {
		UpdateValues();
	}
}
