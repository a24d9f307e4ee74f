using UnityEngine;

public class resolution : MonoBehaviour 
{
	// Use this for initialization
	public void Start () 
	{
		// Fixed 400x768 fullscreen, whatever the device size.
		Screen.SetResolution(400, 768, true);
	
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
	}
}
