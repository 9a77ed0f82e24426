/*
 * Each frame scrolls this renderer's texture on a sine wave and updates a LineRenderer that leads
 * a target through waypoints ordered by x. currWaypoint steps by one when the target passes the
 * next or previous waypoint's x. A step rebuilds the later line points; otherwise only the first
 * two points follow the target.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class helpingLines : MonoBehaviour {

	public List<Vector3>  waypoints;
	private int currWaypoint = 1;
	public Transform target;
	private Vector3 firstPos;
	private LineRenderer line;
	public int maxDrawnLines = 5;
	private float previousX, currentX, nextX, targetX;
	private Vector3 vect;
	
	void Start () {
		line = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
		firstPos = target.position;
	}
	
	void Update () {
		Vector2 offset = renderer.material.mainTextureOffset;
		// A sine in -1..1 gives a texture offset from -0.25 to 0.75.
		offset.x = (Mathf.Sin(Time.time*2.5f)+0.5f) / 2;
		renderer.material.mainTextureOffset = offset;
		UpdateLines();
	}
	void UpdateLines(){
		previousX = waypoints[Mathf.Clamp(currWaypoint-1, 0, waypoints.Count-1)].x;		
		currentX = waypoints[Mathf.Clamp(currWaypoint  , 0, waypoints.Count-1)].x;
		nextX = waypoints[Mathf.Clamp(currWaypoint+1, 0, waypoints.Count-1)].x;
		targetX = target.position.x;
		
		bool hasUpdated = false;
		
		if (targetX > nextX){
			currWaypoint ++;	
			hasUpdated = true;
			
			// Capping at Count-2 keeps index currWaypoint+1 inside the list.
			currWaypoint = Mathf.Clamp(currWaypoint, 0, waypoints.Count-2);
			
			vect.y = waypoints[currWaypoint].y;
		}
		else if (targetX < previousX){
			currWaypoint --;
			currWaypoint = Mathf.Clamp(currWaypoint, 0, waypoints.Count-2);
			
			hasUpdated = true;
		}
		// The line is hidden once the target is on the last segment.
		if (currWaypoint >= waypoints.Count-2)
			line.active = false;
		else line.active = true;
		
		if (hasUpdated){
			currWaypoint = Mathf.Clamp(currWaypoint, 0, waypoints.Count-2);
			// The line needs at least maxDrawnLines+1 positions; indices past the end of the list
			// repeat the last waypoint.
			for (var i=2; i <= maxDrawnLines; i++){
				line.SetPosition(i, waypoints[ Mathf.Clamp(currWaypoint+i, 0, waypoints.Count-1) ]);
			}

			line.SetPosition(0, target.position);
			line.SetPosition(1, waypoints[currWaypoint+1]);
			
			vect.y = (target.position.y) + ( Mathf.Abs(target.position.x - nextX) / Mathf.Abs(currentX-nextX) ) * ( waypoints[currWaypoint+1].y - target.position.y ) ;
						
			vect = new Vector3(waypoints[currWaypoint+1].x, vect.y, waypoints[currWaypoint+1].z);
			vect.y = waypoints[currWaypoint+1].y;
			
		}
		
		else{
			line.SetPosition(0, target.position);
			// Within 2 units of the next x, point 1's height blends from the target's y toward the
			// waypoint's y; at a distance of 1 it sits halfway between them.
			vect.y = ( Mathf.Abs(targetX-nextX) >= 2) ?  waypoints[currWaypoint+1].y     : ( (target.position.y) + ( Mathf.Abs(target.position.x - nextX) / (2) ) * ( waypoints[currWaypoint+1].y - target.position.y ) ) ; 
			vect = new Vector3(waypoints[currWaypoint+1].x, vect.y, waypoints[currWaypoint+1].z);
			line.SetPosition(1, vect);
			}
	}
}
