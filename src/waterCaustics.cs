/*
 * Holds texture, size, grid and light settings for caustics; Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class waterCaustics : MonoBehaviour {
	
	public Texture2D myTexture;
	public int mySize;
	public int difference;
	public int rows;
	public int cols;
	public Light myLight;
	public object causticContrast;

	
	void Update () {
		
	}
	
}
