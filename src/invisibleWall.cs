/*
 * Each frame sets this material's alpha to half the parent renderer's alpha.
 */
using UnityEngine;

[System.Serializable]
public class invisibleWall : MonoBehaviour {
	
	void Update () {
		Color color = renderer.material.color;
		color.a = transform.parent.renderer.material.color.a/2;
		renderer.material.color = color;
	}
	


}
