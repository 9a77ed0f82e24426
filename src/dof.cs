using UnityEngine;

public class dof : MonoBehaviour {
	
	public GameObject c;
	public DepthOfFieldScatter ai;
	// Update is called once per frame
	void Update () {
		if(!c.active)
		ai.enabled  = false;
		else
		ai.enabled  = false;
	}
}
