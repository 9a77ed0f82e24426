/*
 * Serves as a quality-level button: grey when q is not the current level, white when it is, and
 * enlarged while current or hovered. Clicking applies q and saves it under Quality, which
 * loadSettings reads at startup.
 */
using UnityEngine;

public class changeGraphics : MonoBehaviour {
	
	// Use this for initialization
	public QualityLevel q;
	Vector3 size;
	bool show;
	void Start () {
		size = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.color = QualitySettings.GetQualityLevel() != (int)q ?  new Color(0.9f, 0.9f, 0.9f) : Color.white ;
		transform.localScale = QualitySettings.GetQualityLevel() != (int)q ? !show ? size : size * 1.4f : size * 1.4f;
	}
	
	void OnMouseDown()
	{
		QualitySettings.SetQualityLevel((int)q,true);
		PlayerPrefs.SetInt("Quality", (int)q);
	}
	void OnMouseOver()
	{
		show = true;
	}
	void OnMouseExit()
	{
		show = false;
	}
}
