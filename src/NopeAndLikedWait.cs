/*
 * Hides the assigned GUI texture half a second after this component starts.
 */
using UnityEngine;
using System.Collections;


public class NopeAndLikedWait	:	MonoBehaviour
{
	public	GUITexture texture;

	public	IEnumerator	Start ()
	{
		yield return new WaitForSeconds (0.5f);
		texture.guiTexture.enabled = false;
	}
}
