using UnityEngine;

public class PowerUp : MonoBehaviour {
	
	private float rotateSpeed = 190.0f;
	private int index;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0,rotateSpeed*Time.deltaTime,0);
	}
	
	public int GetIndex(){
		return index;
	}
	
	// When J3 touches the power up, destroy the power up object.
	// See J3 for power up functions.
	void OnTriggerEnter (Collider other){
		// Only J3 consumes the pickup; J3's trigger handler applies the effect.
		if(other.tag == "J3"){
			Destroy (this.gameObject);	
		}	
	}
	
	public void SetIndex (int newIndex){
		index = newIndex;	
	}
}
