/*
 * Sets this object's renderer material to a randomly picked name material from either a female or
 * a male array.
 */
using UnityEngine;

public class NameChangerScript : MonoBehaviour 
{
	public Material[] femaleNames;
	public Material[] maleNames;


	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void selectRandomMaleName(){
		renderer.material = SelectRandomName(maleNames);
	}
	
	public void selectRandomFemaleName(){
		renderer.material = SelectRandomName(femaleNames);
	}
	
	public Material SelectRandomName(Material[] names) {
		// Integer Random.Range excludes 10, so the index is 0 to 9 and each array needs at least
		// ten materials.
		return names[Random.Range(0, 10)];
              
 	}
	
}
