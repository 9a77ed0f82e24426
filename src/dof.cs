using UnityEngine;

public class dof : MonoBehaviour {
	
	public GameObject c;
	public DepthOfFieldScatter ai;
	// Update is called once per frame
	void Update () {
		if(!c.active)
		ai.enabled  = true;
		else
		ai.enabled  = false;
	}
}
