/*
 * Toggles the saved DOF preference between 0 and 1 on click and updates the label; any other
 * stored value becomes 0.
 */
using UnityEngine;

public class depthOfField : MonoBehaviour {
	
	// Use this for initialization
	
	public int dof;
	public TextMesh text;
	void Start () {
		dof = PlayerPrefs.GetInt("DOF");
	}
	
	void OnMouseDown () {
		dof = dof == 0 ? 1 : 0;
		if(dof == 0)
		text.text = "Depth Of Field Off";	
		if(dof == 1)
		text.text = "Depth Of Field On";
		PlayerPrefs.SetInt("DOF", dof);
	}
}
