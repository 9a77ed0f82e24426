/*
 * Reveals tutorial waypoints one at a time. StartTutorial removes this object's collider and shows
 * the first waypoint. Each TouchedWaypoint call plays that waypoint's vanish animation, destroys
 * it after half a second and reveals the next waypoint in list order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class tutorialController : MonoBehaviour {

	public List<Transform> waypoints;
	/// <summary>
	/// Starts at -1 so that the first WaypointBirth call reveals index 0.
	/// </summary>
	private int currWay = -1;
	public Transform myTransform;

	void Start(){
		if (myTransform == null)
			myTransform = transform;
		
		// When no waypoints are assigned, the direct children are used in hierarchy order.
		if (waypoints.Count == 0)
			foreach (Transform child in myTransform)
				waypoints.Add( child );
	}
	public void StartTutorial(){
		waypoints[0].gameObject.active = true;
		Destroy(gameObject.collider);
		WaypointBirth();
	}
	public void TouchedWaypoint(Transform w){
		//animate the waypoint
		AnimateWaypoint(w.gameObject);
	}
	void AnimateWaypoint(GameObject w){
		Destroy(w.gameObject.collider);
		w.gameObject.animation.Play("tutorialWaypoint", PlayMode.StopAll);
		Destroy(w.gameObject, 0.5f);
		WaypointBirth();
	}
	
	void WaypointBirth(){
		currWay ++;
		// Past the end of the list, nothing more appears.
		if (currWay < waypoints.Count){
			waypoints[currWay].gameObject.SetActiveRecursively(true);
			waypoints[currWay].gameObject.animation.Play("tutorialWaypointBirth", PlayMode.StopAll);
		}
	}
	
}
