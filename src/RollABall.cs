/*
 * Pushes the rigidbody with a force from device tilt, then turns the object to match the distance
 * it moved, so it looks rolled.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour
{
	public Vector3 tilt;
	public float speed;
	private float circ;
	private Vector3 previousPosition;

	public RollABall()
	{
		tilt = Vector3.zero;
	}

	public virtual void Start()
	{
		// Uses the collider's x half-extent as radius.
		circ = 2.0f * Mathf.PI * collider.bounds.extents.x;
		previousPosition = transform.position;
	}

	public virtual void Update()
	{
		tilt.x = -Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}

	public virtual void LateUpdate()
	{
		Vector3 delta = transform.position - previousPosition;
		// Axis is horizontal and perpendicular to motion; with radius 0.5, moving about 3.14 units
		// turns 360 degrees.
		delta = new Vector3(delta.z, 0, -delta.x);
		transform.Rotate((delta / circ) * 360.0f, Space.World);
		previousPosition = transform.position;
	}

	public virtual void Main() {}
}
