/*
 * Every frame enables the depth-of-field effect when the DOF preference is 1, except that with i
 * set it stays off while c is active.
 */
using UnityEngine;

public class depthOfFieldMan : MonoBehaviour {
	
	public DepthOfFieldScatter dof;
	public bool i;
	public GameObject c;
	// Update is called once per frame
	void Update () {
		if(i)
		if(c.active)
		dof.enabled = false;
		else
			{
				if(PlayerPrefs.GetInt("DOF") == 1)
				dof.enabled = true;
				else
				dof.enabled = false;
			}
		else
			{
				if(PlayerPrefs.GetInt("DOF") == 1)
				dof.enabled = true;
				else
				dof.enabled = false;
			}
	}
}
