/*
 * Loads scene index 2 when this object's collider is clicked.
 */
using UnityEngine;

public class TinderButton	:	MonoBehaviour
{
	public	void	OnMouseDown	()
	{
		Application.LoadLevel (2);
		
	}
	

}
