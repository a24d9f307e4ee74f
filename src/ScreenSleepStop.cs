using UnityEngine;

public class ScreenSleepStop : MonoBehaviour
{
	
	/// <summary>
	/// Screen.sleepTimeout is global, so this value outlasts the scene.
	/// </summary>
	public	void	Start ()
	{
		int time = 0;
		Screen.sleepTimeout = time;
	}
	
	
}
