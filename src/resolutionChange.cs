/*
 * Arrow button stepping resolutionParent by b; its material colour goes to transparent black once
 * the list edge in its direction is reached.
 */
using UnityEngine;

public class resolutionChange : MonoBehaviour {
	
	public resolutionParent r;
	public int b = 1;
	int selected;

	// Update is called once per frame
	void Update () {
		Res(0);
		if(selected == b)
		renderer.material.color = new Color(0,0,0,0);
		else
		renderer.material.color = Color.white;
	}
	
	void OnMouseDown()
	{
		Res(b);
	}
	
	public void Res(int i)
	{
		selected = r.ChangeResolution(i);
	}
}
