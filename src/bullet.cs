/*
 * Any collision spawns the explosion at the bullet's position and rotation, then destroys the
 * bullet.
 */
using System;
using UnityEngine;

[System.Serializable]
public class bullet : MonoBehaviour
{
	public Transform explosion;
	
	public void OnCollisionEnter()
	{
		Instantiate(explosion, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
}
