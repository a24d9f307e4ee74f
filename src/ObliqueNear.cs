/*
 * Before each cull, replaces the camera's near clip plane with an oblique one through the plane
 * transform's position, whose normal is world down.
 */
using System;
using UnityEngine;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public ObliqueNear() {}

	public virtual Matrix4x4 CalculateObliqueMatrix( Matrix4x4 projection, Vector4 clipPlane )
	{
		// v is the frustum corner opposite the plane; scaling the plane so its dot with v is 2
		// keeps the far plane in place.
		Vector4 v = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1.0f, 1.0f);
		Vector4 scaledPlane = clipPlane * (2.0f / Vector4.Dot(clipPlane, v));
		// Indices 2, 6, 10 and 14 form the third row, rewritten as the scaled plane minus the
		// fourth row.
		projection[2] = scaledPlane.x - projection[3];
		projection[6] = scaledPlane.y - projection[7];
		projection[10] = scaledPlane.z - projection[11];
		projection[14] = scaledPlane.w - projection[15];
		return projection;
	}

	public virtual void OnPreCull()
	{
		Matrix4x4 projection = camera.projectionMatrix;
		Matrix4x4 t = camera.worldToCameraMatrix;
		Vector3 pos = t.MultiplyPoint(plane.position);
		Vector3 normal = t.MultiplyVector(-Vector3.up);
		normal.Normalize();
		Vector4 v = normal;
		// w = -dot(normal, pos) puts the plane through pos in camera space.
		v.w = -Vector3.Dot(normal, pos);
		camera.projectionMatrix = CalculateObliqueMatrix(projection, v);
	}

	public virtual void Main() {}
}
