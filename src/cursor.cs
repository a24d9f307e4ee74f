/*
 * Hides the system cursor and draws a texture at the mouse instead.
 */
using UnityEngine;

public class cursor	:	MonoBehaviour
{
	public	Texture cursorImage;
	
	
	
	public void Start ()
	{
		Screen.showCursor = false;
	}
	

	public void OnGUI	()
	{
		Vector3 pos = Input.mousePosition;
		// Flips mouse y because GUI coordinates grow downward.
		Rect rect = new Rect (pos.x, Screen.height - pos.y, cursorImage.width, cursorImage.height);
		GUI.Label (rect, cursorImage);
	}

}
