/*
 * Sets isFired while a 3D trigger collider is touching. Any exit clears it, even if another
 * collider still overlaps, until that collider's next Stay sets it again.
 */
using UnityEngine;

public class FootSensor : MonoBehaviour 
{
	public bool isFired;
	
	Collider objeto;
	
	void OnTriggerEnter(Collider other) 
	{
	        	isFired=true;
	        	

	}
	
	void OnTriggerStay( Collider other)
	{
		isFired=true;
		
	}
	
	void OnTriggerExit(Collider other)
	{
		objeto=null;
		
		isFired=false;
	}
	
	void FixedUpdate()
	{
	}
	 
}
