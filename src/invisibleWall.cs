using UnityEngine;

[System.Serializable]
public class invisibleWall : MonoBehaviour {
	
	void Update () {
		float a = transform.parent.renderer.material.color.a/2;
		Color color = renderer.material.color;
		color.a = a;
		renderer.material.color = color;
	}
	


}
