/*
 * Knocks one random body of the slipping figure with an instant velocity change of 10 to 20 units,
 * in a random direction in that body's own frame.
 */
using UnityEngine;

public class SlipFall : MonoBehaviour 
{
	public Rigidbody[] slipPoints;

	public void Slip()
	{
		Rigidbody rb = slipPoints[Random.Range(0, slipPoints.Length)];
		Vector3 slipVector = Random.onUnitSphere * Random.Range(10f, 20f);
		rb.AddRelativeForce(slipVector, ForceMode.VelocityChange);
	}
}
