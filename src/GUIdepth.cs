/*
 * Applies guiDepth as GUI.depth on every OnGUI pass.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIdepth : MonoBehaviour
{
	public int guiDepth;

	public GUIdepth() {}

	public virtual void OnGUI()
	{
		GUI.depth = guiDepth;
	}

	public virtual void Main() {}
}
