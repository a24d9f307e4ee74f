/*
 * Holds DollHeadScript objects in one first-in, first-out queue. Keep and discard appends both
 * feed it, and each append first burns the oldest entry if the queue is full.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MeshDestroyQueue : MonoBehaviour
{
	private Array destroyQueue;
	private int LIMIT;

	public MeshDestroyQueue()
	{
		destroyQueue = new Array();
		LIMIT = 15;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void CountQueues()
	{
	}

	public virtual void MakeAppendMemorySafe()
	{
		// With LIMIT 15, the sixteenth append shifts the oldest out (15 to 14), then pushes,
		// leaving 15.
		if ( destroyQueue.Count < LIMIT )
		{
			return;
		}
		
		DollHeadScript dhs = (DollHeadScript)destroyQueue.shift();
		dhs.BurnAndDestroy();
	}

	public virtual void AppendKeep( DollHeadScript dhs )
	{
		Debug.Log("Append Keep");
		AppendQueue(dhs, destroyQueue);
	}

	public virtual void AppendDiscard( DollHeadScript dhs )
	{
		Debug.Log("Append Discard");
		AppendQueue(dhs, destroyQueue);
	}

	public virtual void AppendQueue( DollHeadScript dhs, Array a )
	{
		MakeAppendMemorySafe();
		a.push(dhs);
	}

	public virtual void Main() {}
}
