/*
 * On hitting an object named RightCube, sets pressure 7 on another scene object's
 * InteractiveCloth, then destroys this object.
 */
using System;
using UnityEngine;

[Serializable]
public class CollisionDestroy : MonoBehaviour
{
	public CollisionDestroy() {}

	public virtual void OnCollisionEnter( Collision myCol )
	{
		if ( myCol.gameObject.name == "RightCube" )
		{
			((InteractiveCloth)GameObject.Find("Rowan").GetComponent(typeof(InteractiveCloth))).pressure = 7;
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void Main() {}
}
