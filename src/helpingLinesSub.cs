/*
 * Holds a reference to a helpingLines component; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class helpingLinesSub : MonoBehaviour {
	
	public helpingLines script;
	
	void Start () {
	}
	
	void Update () {

	}
	


}
