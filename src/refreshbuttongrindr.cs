/*
 * Reloads the first scene, index 0, when this object is clicked.
 */
using UnityEngine;

public class refreshbuttongrindr : MonoBehaviour {
	
	
	public void OnMouseDown (){
		
	Application.LoadLevel(0);
	}
}
