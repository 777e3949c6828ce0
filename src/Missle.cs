using UnityEngine;

public class Missle : MonoBehaviour {

	public GameObject explosion;
	
	private float rotateSpeed = 90.0f;
	private Quaternion [] RandomRotations = new Quaternion[5];
	private GameObject theTarget;
	private float theSpeed = 4.0f;
	private float homingTime = 1.0f;
	private float life = 10.0f;
	private string state = "wander";
	
	void Start () {
		RandomRotations[0] = Quaternion.Euler (-22.7f,0,0);
		RandomRotations[1] = Quaternion.Euler (-22.7f,25.5f,-9.55f);
		RandomRotations[2] = Quaternion.Euler (-19.65f, -31.4f , 11.6f);
		RandomRotations[3] = Quaternion.Euler (-4.24f,0,0);
		RandomRotations[4] = Quaternion.Euler (-12.48f,20.32f,-4.36f);
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 0, ((rotateSpeed) * Time.deltaTime) );
		HomingDevice ();
		LifeTime ();
	}
	
	// rotate missile randomly to imitate a soft target
	Quaternion GetRandomStartRotation(){
		// The int overload of Random.Range excludes the upper bound, so i is 0..4, matching the
		// array length.
		int i = Random.Range(0, RandomRotations.Length);
		return RandomRotations[i];
	}
	
	// if the missle is locked on to its target then home on that target
	// else let it fly in straight line forward
	void HomingDevice (){
		// homingTime falls at 2 per second, so steering starts after about 0.5 s; speed then rises
		// by 10 per second.
		homingTime -= 1*Time.deltaTime*2;
		if(homingTime < 0){
			if(theTarget != null){
				Quaternion rotation = Quaternion.LookRotation(theTarget.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 4);
				transform.Translate(0,0, theSpeed * Time.deltaTime);
				theSpeed += 1*(Time.deltaTime * 10);				
			} else {
				transform.Translate(0,0, theSpeed * Time.deltaTime);	
			}
		} else {
			transform.Translate(0,0, theSpeed * Time.deltaTime);	
		}	
	}

	// missle self destructs when its life runs out
	void LifeTime(){
		life -= 1*Time.deltaTime;
		// Destroyed once life drops below 1, about 9 s after spawning.
		if(life < 1){
			Destroy (this.gameObject);	
		}	
	}
	
	void OnTriggerEnter (Collider other){
		if(other.tag != "J3" && other.tag != "bullet"){
			Instantiate (explosion,transform.position,transform.rotation);
			Destroy (this.gameObject);
			if(other.tag == "eyeBot"){
				other.GetComponent<EyeBot>().MissleDamage();	
			}	else if (other.tag == "sentryGun"){
				other.GetComponent<SentryGun>().MissleDamage();	
			}	
		}
	}	
	
	public void SetTarget (GameObject newTarget){
		theTarget = newTarget;	
	}
}
