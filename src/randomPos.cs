/*
 * Also runs in edit mode, drawing a button that shifts each child's z by up to ±0.25 and gives it
 * a random rotation.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class randomPos : MonoBehaviour {
	
	void OnGUI(){
		if (GUI.Button(new Rect(0,0,100,100), "RandomRot"))
			RandomizeChildren();
	}
	
	void RandomizeChildren(){
		foreach (Transform child in transform){
			Vector3 position = child.position;
			position.z = child.position.z + (Random.value - 0.5f)/2;
			child.position = position;
			child.rotation = Random.rotation;
		}
	}
}
