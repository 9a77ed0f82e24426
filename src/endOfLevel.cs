/*
 * While overlapping a trigger tagged "EndOfLevel", pushes the body with a force of 6 away from the
 * line through the trigger's centre along its local x axis. The line's endpoints lie half its x
 * scale either side of the centre.
 */
using System;
using UnityEngine;

[System.Serializable]
public class endOfLevel : MonoBehaviour
{
	public Transform t;
	
	public void OnTriggerStay(Collider c)
	{
		if (c.collider.CompareTag("EndOfLevel"))
		{
			var P1 = c.transform.position - (c.transform.right * c.transform.localScale.x / 2);
			var P2 = c.transform.position + (c.transform.right * c.transform.localScale.x / 2);
			var closePoint = ProjectVectorOnLine(transform.position, P1, P2);
			var direction = transform.position - closePoint;
			direction.Normalize();
			rigidbody.AddForce(direction * 6, ForceMode.Force);
		}
	}
	
	/// <summary>
	/// Projects C onto the infinite line through A and B using only x and y; U is the fraction
	/// along A to B and is not clamped. For example, A (0,0), B (2,0) and C (1,5) give U = 0.5 and
	/// the point (1,0).
	/// </summary>
	public Vector3 ProjectVectorOnLine(Vector3 C, Vector3 A, Vector3 B)
	{
		var Length = Mathf.Sqrt((B.x - A.x) * (B.x - A.x) + (B.y - A.y) * (B.y - A.y));
		var U = ((A.y - C.y) * (A.y - B.y) - (A.x - C.x) * (B.x - A.x)) / (Length * Length);
		return A + U * (B - A);
	}
}
