/*
 * Times a run and, each GUI frame, draws the elapsed and best time. Entering a Finish-tagged
 * trigger runs an end-of-level sequence. Best time and best score are kept in PlayerPrefs under a
 * suffix chosen by level index: 2 is Submarine, 3 is Robot, any other is Jetpack. Finish freezes
 * the game and removes the Escape pause toggle from the main camera. It then saves the records and
 * animates a camera tilt and a score tally, all paced by real time because time scale is 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class timer : MonoBehaviour
{
	float startTime;
	float time;
	float bestTime;
	string text;
	public GameObject table;
	public TextMesh timeTable;
	public TextMesh healthTable;
	public TextMesh scoreTable;
	int score;

	public void Start()
	{
		startTime = Time.time;
		bestTime = PlayerPrefs.GetFloat("BestTime" + ((Application.loadedLevel != 2) ? ((Application.loadedLevel != 3) ? "Jetpack" : "Robot") : "Submarine"));
	}

	public void OnGUI()
	{
		time = Time.time - startTime;
		TimeSpan t = TimeSpan.FromSeconds(time);
		text = String.Format("Time :{0:D2}m:{1:D2}s:{2:D3}ms", t.Minutes, t.Seconds, t.Milliseconds);

		GUI.Label(new Rect(0, 0, 200, 100), text);
		// Shows the stored best unless this run is already faster or no best is saved (0), e.g.
		// best 50 and time 30 shows 30.
		if (time >= bestTime && bestTime != 0) t = TimeSpan.FromSeconds(bestTime); else t = TimeSpan.FromSeconds(time);
		text = String.Format("Best :{0:D2}m:{1:D2}s:{2:D3}ms", t.Minutes, t.Seconds, t.Milliseconds);
		GUI.Label(new Rect(0, 20, 200, 100), text);

	}

	public void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Finish"))
			StartCoroutine(Finish());
	}

	public IEnumerator Finish()
	{
		Time.timeScale = 0;
		Destroy(Camera.main.gameObject.GetComponent(typeof(backToMenu)));
		// Only raises the unlock, to this index (the next level's number), never lowers it.
		if (PlayerPrefs.GetInt("UnlockedLevel") < Application.loadedLevel)
			PlayerPrefs.SetInt("UnlockedLevel", Application.loadedLevel);
		if (time < bestTime || bestTime == 0)
			PlayerPrefs.SetFloat("BestTime" + ((Application.loadedLevel != 2) ? ((Application.loadedLevel != 3) ? "Jetpack" : "Robot") : "Submarine"), time);
		int health = (Application.loadedLevel != 2) ? ((MainCharacterController)GameObject.Find("_Character").GetComponent(typeof(MainCharacterController))).health : ((Submarine)GameObject.Find("_Submarine").GetComponent(typeof(Submarine))).health;
		// Score is 1000 minus 2 per rounded second plus 10 per health point, e.g. 40 s with health
		// 5 gives 1000 - 80 + 50 = 970.
		if (1000 - Mathf.Round(time) * 2 + health * 10 > PlayerPrefs.GetFloat("BestScore" + ((Application.loadedLevel != 2) ? ((Application.loadedLevel != 3) ? "Jetpack" : "Robot") : "Submarine")))
			PlayerPrefs.SetFloat("BestScore" + ((Application.loadedLevel != 2) ? ((Application.loadedLevel != 3) ? "Jetpack" : "Robot") : "Submarine"), 1000 - Mathf.Round(time) * 2 + health * 10);
		float waitEnd;
		time = Mathf.Round(time);
		TimeSpan k = TimeSpan.FromSeconds(time);
		table.SetActiveRecursively(true);
		timeTable.text = String.Format("Time :{0:D2}m:{1:D2}s:{2:D3}ms", k.Minutes, k.Seconds, k.Milliseconds);
		healthTable.text = "Health: " + health;
		float tiltStart = Time.realtimeSinceStartup;
		// Scaled time is frozen, so the tilt uses realtimeSinceStartup, and its step toward 45
		// degrees grows with elapsed real time.
		while (Time.realtimeSinceStartup - tiltStart < 1)
		{
			Vector3 angles = Camera.main.transform.localEulerAngles;
			angles.x = Mathf.MoveTowardsAngle(Camera.main.transform.localEulerAngles.x, 45, (Time.realtimeSinceStartup - tiltStart) / 0.5f);
			Camera.main.transform.localEulerAngles = angles;
			yield return null;
		}
		// Counts the time down to zero while the score falls 2 per second from 1000, clamped at 0,
		// one step per 0.02 real seconds.
		for (int i = 0; i <= Mathf.Round(time); i++)
		{
			k = TimeSpan.FromSeconds(Mathf.Round(time) - i);
			score = 1000 - i * 2;
			if (score < 0) score = 0;
			timeTable.text = String.Format("Time :{0:D2}m:{1:D2}s:{2:D3}ms", k.Minutes, k.Seconds, k.Milliseconds);
			scoreTable.text = "Score: " + score;
			for (waitEnd = Time.realtimeSinceStartup + 0.02f; Time.realtimeSinceStartup <= waitEnd;)
				yield return null;
		}

		int old = score;
		// Then moves health into the score at 10 per point, starting from the clamped time score.
		for (int i = 0; i <= health; i++)
		{
			score = old + i * 10;
			if (score < 0) score = 0;
			healthTable.text = "Health: " + (health - i);
			scoreTable.text = "Score: " + score;
			for (waitEnd = Time.realtimeSinceStartup + 0.05f; Time.realtimeSinceStartup <= waitEnd;)
				yield return null;
		}

		yield break;
	}
}
