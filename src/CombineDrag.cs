/*
 * Lets the mouse drag this rigidbody on a plane through it, perpendicular to its forward axis. A
 * press counts only if a 100-unit raycast first hits an object named bounds. Update then tracks
 * the cursor's point on that plane in moveTo, and FixedUpdate steers velocity toward it until
 * release restores gravity.
 */
using System;
using UnityEngine;

[Serializable]
public class CombineDrag : MonoBehaviour
{
	public bool isDragging;
	public Vector3 moveTo;
	public float dist;
	public float dragDamper;

	public CombineDrag()
	{
		dragDamper = 5.0f;
	}

	public virtual void Update()
	{
		Ray r;
		Plane p;
		if ( Input.GetMouseButtonDown(0) )
		{
			RaycastHit hit;
			r = Camera.main.ScreenPointToRay(Input.mousePosition);
			if ( !Physics.Raycast(r, out hit, 100.0f) || hit.collider.gameObject.name != "bounds" )
			{
				return;
			}
			Vector3 trans = transform.position;
			p = new Plane(-transform.forward, trans);
			float d;
			if ( p.Raycast(r, out d) )
			{
				float zTrans = transform.position.z;
				isDragging = true;
				rigidbody.useGravity = false;
				trans = r.origin + (r.direction * d);
				trans.z = zTrans;
			}
		}
		
		if ( isDragging )
		{
			r = Camera.main.ScreenPointToRay(Input.mousePosition);
			p = new Plane(-transform.forward, transform.position);
			if ( p.Raycast(r, out dist) )
			{
				moveTo = r.GetPoint(dist);
			}
		}

		if ( Input.GetMouseButtonUp(0) && isDragging )
		{
			isDragging = false;
			rigidbody.useGravity = true;
		}
	}

	public virtual void FixedUpdate()
	{
		if ( !isDragging )
		{
			return;
		}
		
		Vector3 direction = moveTo - transform.position;
		// Blends toward the offset instead of setting it: with dragDamper 5 and a 0.02 s step,
		// velocity moves 10% of the way each tick.
		rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, direction, dragDamper * Time.deltaTime);
	}

	public virtual void Main() {}
}
