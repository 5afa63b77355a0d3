/*
 * Spins the object about its local y axis at angleSpeed degrees per second; the default of 360
 * makes one turn a second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
	public float angle;
	public float angleSpeed = 360f;
	
	void Update()
	{
		angle += angleSpeed * Time.deltaTime;
		transform.localRotation = Quaternion.Euler(0, angle, 0);
	}
}
