/*
 * On Awake, applies the saved fullscreen resolution and quality level, falling back to the current
 * ones when nothing is saved.
 */
using UnityEngine;

public class loadSettings : MonoBehaviour {
	
	void Awake()
	{
		LoadVideo();
	}
	
	public void LoadVideo()
	{
		int resX = PlayerPrefs.GetInt("ResolutionX", Screen.currentResolution.width);
		int resY = PlayerPrefs.GetInt("ResolutionY", Screen.currentResolution.height);
		Screen.SetResolution(resX,resY,true);
		int q = PlayerPrefs.GetInt("Quality", QualitySettings.GetQualityLevel());
		QualitySettings.SetQualityLevel(q,true);
	}
}
