/*
 * Sets the screen sleep timeout to zero once this component starts.
 */
using UnityEngine;

public class ScreenSleepStop : MonoBehaviour
{
	
	public	void	Start ()
	{
		Screen.sleepTimeout = 0;
	}
	
	
}
