/*
 * Moves a lock-on marker from the main camera to its target. While following, it faces the target,
 * spins about its forward axis at 180 degrees a second, flies at 15 units a second and scales to
 * its distance, then attaches once it is under 1 unit away.
 */
using UnityEngine;

public class LockOn : MonoBehaviour {

	private float theSpeed = 15.0f;
	private float rotateSpeed = 180.0f;
	private string state = "follow";
	private float scaleSpeed = 0.05f;
	private float lockOnScale = 0.5f;
	private Vector3 currentScale = new Vector3(0.3f, 0.3f, 0.3f);
	private GameObject theTarget;
	
	// Use this for initialization
	void Start () {
		transform.position = GameObject.Find ("Main Camera").transform.position;	
	}
	
	void LockOnMovement(){
		if(state == "follow" && theTarget != null){
			if(theTarget.renderer.isVisible == true){
				transform.LookAt (theTarget.transform.position, transform.up);				
				transform.Rotate (0,0,((rotateSpeed) * Time.deltaTime) ); 
				transform.Translate (0, 0, theSpeed* Time.deltaTime);
				float dist = Vector3.Distance(theTarget.transform.position, transform.position);
				Shrink (dist);
				// Both blocks are checked in the same frame, so the frame that crosses 1 unit
				// already snaps to the target, and nothing returns the state to follow.
				if(dist < 1){
					state = "attatch";	
				}				
			}	
		} if(state == "attatch" && theTarget != null){
				transform.LookAt (GameObject.Find ("Main Camera").transform.position, transform.up);				
				transform.position = theTarget.transform.position;
				transform.Rotate (0,0,((rotateSpeed)*Time.deltaTime) );
				Vector3 newScale = new Vector3(lockOnScale, lockOnScale, lockOnScale);
				transform.localScale = newScale;
		}	
	}

	public void SetTarget (GameObject newTarget){
		theTarget = newTarget;
	}

	void Shrink (float dist){
		Vector3 newScale = new Vector3(dist, dist, dist);
		transform.localScale = newScale;		
	}

	// Update is called once per frame
	void Update () {
		LockOnMovement ();
		Debug.Log (state);
	}
}
