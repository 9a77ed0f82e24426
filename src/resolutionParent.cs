/*
 * Tracks an index into the screen's resolution list, shows the chosen resolution, and on click
 * applies it fullscreen and saves it for loadSettings.
 */
using UnityEngine;

public class resolutionParent : MonoBehaviour {
	
	// Use this for initialization
	int res;
	public TextMesh text;
	public Resolution[] resolutions;
	Resolution r;
	Vector3 size;
	
	void Start () {
		res = System.Array.IndexOf(Screen.resolutions, Screen.currentResolution);
		ChangeResolution(0);
		size = transform.localScale;
		r = Screen.currentResolution;
	}
	
	// Update is called once per frame
	void Update () {
		text.text = r.width + " x " + r.height;
	}
	
	public int ChangeResolution(int i)
	{
		resolutions = Screen.resolutions;
		if( resolutions.Length == 0)
		{
			return 0;
		}
		// Clamped to the list; returns -1 at index 0, 1 at the last index, else 0, e.g. five
		// entries, index 3, step 1 gives 4 and 1.
		res += i;
		int s = 0;
		if(res <= 0)
		{
			res = 0;
			s = -1;
		}
		else if(res >= resolutions.Length -1)
		{
			res = resolutions.Length -1;
			s = 1;
		}
		r = resolutions[res];
		return s;
	}
	
	void OnMouseDown()
	{	
		Screen.SetResolution(r.width, r.height, true);
		PlayerPrefs.SetInt("ResolutionX", r.width);
		PlayerPrefs.SetInt("ResolutionY", r.height);
	}
	
}
