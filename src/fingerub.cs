using UnityEngine;
using System.Collections;

public	class	fingerub	:	MonoBehaviour
{

	public	AudioClip[]	sounds;
	public	float	audioStepLength = 0.3f;
	public	MouseDragtinder mouseDrag;
	
	
	public	void	Awake ()
	{
		StartCoroutine (PlayStepSounds());
	}
	
	
	
		
	public	IEnumerator	PlayStepSounds	()
	{
		// Plays a random clip every audioStepLength while the drag holds (dragged). Otherwise it
		// pauses and checks again next frame.
		while (true) {
			if (mouseDrag.dragged) {
				
				// sounds must not be empty.
				audio.clip = sounds[ Random.Range (0,sounds.Length) ];
			
				audio.Play ();
				audio.volume = 0.4f;
				
				yield return new WaitForSeconds (audioStepLength);
			} else {
				audio.Pause();								
				yield return null;
			}
		}
	}


}
