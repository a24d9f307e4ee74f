using UnityEngine;

/// <summary>
/// Head dragging and release flinging for the main scene, with a return to scene 0 after
/// RETURN_TO_LOADER_AFTER seconds without a press.
/// </summary>
public class MouseDragtinder	:	MonoBehaviour
{
	public	Transform grabbed;
	public	float grabDistance = 10; //fallback distance
	public	string tograb;
	public	bool dragged = false;
	public	float dragDistance;
	public	Vector3 dragDirection;
	public	DollHeadScript dollHeadScript;
	public	int horizontalReleaseForce = 250;

	
	float RETURN_TO_LOADER_AFTER = 60;
	float lastAction;
	
	
	public void Awake ()
	{
		// remember "now". If it is too long back when last action happend, return to loader
		lastAction = Time.time;
	}
	
	public void Update ()
	{
		if(Input.GetMouseButton(0))
		{
				lastAction = Time.time; //record
				// drag girl
				RaycastHit hit;
				var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// Only presses whose ray hits a collider named "bounds" within 100 units grab or
				// drag. Any other press releases the head as if the button were up.
				if( Physics.Raycast(ray, out hit, 100) && hit.collider.gameObject.name == "bounds" )
				{
					//ray hit the bounds
					if (grabbed) 		Drag(); 
					else			Grab();
				}
				else{
					// ray DIDNT hit the bounds
					UpdateHoldDragReset();
				}
		}
		else{
			//not pressing mouse
			// unhold if holded
			UpdateHoldDragReset();
			
			// return to loader
			if(Time.time > (lastAction + RETURN_TO_LOADER_AFTER) )ReturnToLoader();
		}
	
	
	}
	
	
	public void UpdateHoldDragReset ()
	{
		// The force is applied only after at least one successful Drag. Both references are always
		// cleared so the next press grabs again.
		if (dragged){
			dragged = false;
			DragRelease();
		}
		grabbed = null;
		dollHeadScript = null;
	}

	
	public void Grab(){
		if(grabbed) grabbed = null;
		else{
			// Looks up the object named by tograb on every grab.
			grabbed = GameObject.Find(tograb).transform;
			dollHeadScript = grabbed.GetComponent("DollHeadScript") as DollHeadScript;
		}
	}
	
	
	public void DragRelease()
	{
		if(	! dollHeadScript) return;
		// dragDirection is not normalized, so the force grows with the square of the distance. For
		// example, a 2-unit pull on x gives 2*2*250 = 1000.
		dollHeadScript.parent.gameObject.rigidbody.AddForce(dragDirection * dragDistance * horizontalReleaseForce, ForceMode.Force);
	}
	
	
	public void Drag ()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		var pos = transform.position;
		// deplane starts from the plane of "this" object and goes away from it towards forward
		Plane deplane = new Plane(-transform.forward , pos);
		float rayDistance;
		if (deplane.Raycast (ray, out rayDistance)) {
		// updated the calculation of where the mouse is from the camera didnt work for objects very near it
			float grabbedZ = grabbed.position.z;
			dragged = true;
			grabbed.position = ray.origin + ray.direction * rayDistance;
			var position = grabbed.position;
			position.z = grabbedZ;
			grabbed.position = position;
			
			if(dollHeadScript != null){
				
				dragDistance = Vector3.Distance(grabbed.position, dollHeadScript.chest.position);
				dragDirection = grabbed.position - dollHeadScript.chest.position;
				// Keeps the release fling horizontal.
				dragDirection.y = 0;
				
			}
		}		
	}
	

	
	
	public void ReturnToLoader(){
		
		Application.LoadLevel(0);
	}
	

}
