/*
 * Loads scene index level after waiting time seconds from start.
 */
using UnityEngine;
using System.Collections;

public class timedLoadLevel : MonoBehaviour {

	// Use this for initialization
	public float time;
	public int level;
	IEnumerator Start () {
		yield return new WaitForSeconds(time);
		Application.LoadLevel(level);
	}
}
