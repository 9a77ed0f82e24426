/*
 * Colors the object's material with one randomly picked entry of Colors on start.
 */
using UnityEngine;

public class container : MonoBehaviour {
	public Color[] Colors;
	
	// Use this for initialization
	void Start () {
		// Rounding a value from -0.5 to Length-0.51 yields indices 0 through Length-1.
		var index = (int) Mathf.Round(Random.Range(-0.5f, Colors.Length - 0.51f));
		
		renderer.material.color = Colors[index];
	}
	
	void Main () {
	}
}
