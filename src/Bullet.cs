using UnityEngine;

public class Bullet : MonoBehaviour {

	private GameObject theTarget;
	private float theSpeed = 20.0f;
	private float life = 3.0f;
	
	// Update is called once per frame
	void Update () {
		// face the target while there is one, else fly straight ahead
		if(theTarget != null){
			transform.LookAt (theTarget.transform.position, transform.up);
		}
		transform.Translate (0, 0, theSpeed * Time.deltaTime);
		LifeTime ();
	}
	
	// bullet self destructs when its life runs out
	void LifeTime(){
		life -= 1*Time.deltaTime;
		if(life < 0){
			Destroy (this.gameObject);
		}
	}
	
	// The one that is struck counts the hit in its own OnTriggerEnter.
	void OnTriggerEnter (Collider other){
		if(other.tag != "bullet" && other.tag != "bulletEnemy"){
			Destroy (this.gameObject);
		}
	}
	
	public void SetTarget (GameObject newTarget){
		theTarget = newTarget;
	}
}
