/*
 * Each frame moves this object onto the target's position and, when faceForward is set, copies its
 * forward direction too.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;
	public bool faceForward;
	private Transform thisTransform;

	public FollowTransform() {}

	public virtual void Start()
	{
		// Cached once for Update.
		thisTransform = transform;
	}

	public virtual void Update()
	{
		thisTransform.position = targetTransform.position;
		if ( faceForward )
		{
			thisTransform.forward = targetTransform.forward;
		}
	}

	public virtual void Main() {}
}
