/*
 * Casts a beam each frame along this object's forward axis and draws it with the line renderer. A
 * sphere cast of radius 0.1 and length 100 finds the first player, blocker, reflector or button.
 * Reflectors bend the beam and the trace continues from the hit point, while the others end it. A
 * beam reaching the player turns them into a penguin, and one reaching a button triggers its door.
 */
using UnityEngine;
using System.Collections.Generic;

public class Moonbeam : MonoBehaviour 
{
	public LineRenderer lineRenderer;
	private GameEngine engine;
	private List<Vector3> _positions;
	private LayerMask _mask;
	
	void Awake() 
	{
		engine = FindObjectOfType<GameEngine>();
		_positions = new List<Vector3>(8);
		_mask = LayerMask.GetMask("Player", "Blocker", "Reflector", "Button");
	}

	void Update () 
	{
		_positions.Clear();
		
		Vector3 point = transform.position;
		Vector3 direction = transform.rotation * Vector3.forward;
		bool isFinished = false;
		int count = 0;
		
		// count rises only on reflections, so at most 20 bounces are traced.
		while (!isFinished && count < 20)
		{
			_positions.Add(point);

			Ray ray = new Ray(point, direction);
			Debug.DrawRay(ray.origin, ray.direction * 100, Color.red);
			RaycastHit hit;
			if (Physics.SphereCast(ray, 0.1f, out hit, 100, _mask))
			{	
				int layer = hit.collider.gameObject.layer;
                switch (layer) 
                {
                	case 8: // human
                		engine.ChangeToPenguin();
                		isFinished = true;
                		_positions.Add(hit.point);
                		break;
                	
                	case 9: // blocker
                		isFinished = true;
                		_positions.Add(hit.point);
                		break;
                	
                	case 10: //reflector
                		point = hit.point;
                		Vector3 normal = hit.transform.rotation * Vector3.forward;
                		
                		// Only the side facing against the reflector's forward axis reflects;
                		// hitting its back stops the beam.
                		if (Vector3.Dot(direction, normal) < 0) 
                		{
							// Mirrors the direction about the reflector's axis as d - 2(d·n)n: d
							// (0,0,1) against n (0,0,-1) becomes (0,0,-1).
							direction = -2 * Vector3.Dot(direction, normal) * normal + direction;
							count ++;
                		}
                		else
                		{
                			isFinished = true;
                			_positions.Add(hit.point);
                		}
                		break;

                	case 12: //button
                		DoorButton button = hit.collider.gameObject.GetComponent<DoorButton>();
                		if (button != null)
                		{
                			button.Trigger();
                		}
						isFinished = true;
						_positions.Add(hit.point);
                		break;  
                }
            }
            else{
            	Debug.Log("No hit");
            	isFinished = true;
            	// A miss ends the beam at full cast length.
            	_positions.Add(ray.origin + ray.direction * 100);
            }	
		}
		
		lineRenderer.SetVertexCount(_positions.Count);
		lineRenderer.SetPositions(_positions.ToArray());
	}
}
