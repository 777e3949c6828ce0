/*
 * Controls the player character J3. Joystick events set direction flags, and Update reads them
 * together with keyboard and mouse input to move, jump, fire the pulse rifle and homing missiles,
 * cycle targets, clamp ammo and health, and check for a win or a loss. The enemy list and the
 * current target index are static, so EyeBot instances add, remove and re-index themselves through
 * the class without a reference to the J3 object. Both fire methods aim at enemys[currentTarget].
 * Pickups and enemy bullets change ammo and health in trigger callbacks, and the clamps in Update
 * bring them back into range.
 */
using UnityEngine;
using System.Collections.Generic;

public class J3 : MonoBehaviour {
	
	public GameObject bullet;
	public GameObject missle;
	public GameObject explosion;
	public Texture2D healthBar;
	
	private AdMobUIManager adMobUIManager;
	private GameObject adMobUIManagerObj;
	private bool airborne;
	private bool rotationOverride = false;
	private bool up = false;
	private bool down = false;
	private bool left = false;
	private bool right = false;
	private bool victory = false;
	private int ammo = 1500;
	private int ammoMax = 1500;
	private int missleAmmo = 50;
	private int missleAmmoMax = 50;
	private int health = 500;
	private int healthMax = 500;
	private float bSpeed = 0.8f;
	private float fireRate;
	private float fSpeed = 5f;
	private float vertRotate;
	private float nextFireTime = 0.0f;
	/// <summary>
	/// Shared with every EyeBot; SetCurrentTarget and SelectTarget keep it between 0 and
	/// enemys.Count-1, or at 0 when the list is empty.
	/// </summary>
	private static int currentTarget = 0;
	private Vector3 defaultCamRot = new Vector3(0,0,0);
	private string state = "idle";
	private static List<GameObject> enemys = new List<GameObject>();
	
	void OnEnable(){
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	
	void OnDisable(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	void OnDestroy(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	void On_JoystickMoveEnd (MovingJoystick move){
	    if (move.joystickName == "Movejoystick"){
			up = false;
	        down = false;
	        left = false;
	        right = false;
	    }
	}
			
	void On_JoystickMove (MovingJoystick move){
		
	    if (move.joystickName == "Movejoystick"){
			
	        if (move.joystickAxis.x < 0){
	            // Joystick has moved to the left
				if(Mathf.Abs (move.joystickAxis.x) > Mathf.Abs (move.joystickAxis.y)) {
					left = true;
				} else if (move.joystickAxis.y < 0){
					down = true;
				} else if (move.joystickAxis.y > 0){
					up = true;
				}	
			} else {
	            // Joystick has moved to the right, or straight up or down
				if(Mathf.Abs (move.joystickAxis.x) > Mathf.Abs (move.joystickAxis.y)) {
					right = true;
				} else if (move.joystickAxis.y < 0){
					down = true;
				} else if (move.joystickAxis.y > 0){
					up = true;
				}
	        }
	    }
	
	}
	
	void DestroyJ3(){
		Instantiate(explosion, transform.position, transform.rotation);
		Cam.gameState = "gameOver";	
		Destroy (this.gameObject);
	}
	
	void FireHomingMissles(){
		// Needs at least one enemy, a right click, the selected enemy within 15 units and some
		// missiles left. Each shot costs 2, so with 1 left it still fires both, and RestrictValues
		// raises the count from -1 back to 0.
		if(enemys.Count > 0 && Input.GetMouseButtonDown(1) && Vector3.Distance(transform.position, enemys[currentTarget].transform.position) < 15 && missleAmmo > 0){
			missleAmmo -= 2;
			GameObject missleLeft = Instantiate(missle, GameObject.Find ("missleSpawnL").transform.position, GameObject.Find ("missleSpawnL").transform.rotation)as GameObject;
			GameObject missleRight = Instantiate(missle, GameObject.Find ("missleSpawnR").transform.position, GameObject.Find ("missleSpawnR").transform.rotation)as GameObject;
			missleLeft.GetComponent<Missle>().SetTarget (enemys[currentTarget]);
			missleRight.GetComponent<Missle>().SetTarget (enemys[currentTarget]);
		}		
	}
	
	void FirePulseRifle(){
		if(Input.GetMouseButtonDown(0)){
			GameObject.Find ("AlienPulseRifle").audio.Play ();
		}
		if(Input.GetMouseButton(0)){
			if(state=="idle"){
				animation.Play ("idleshoot");	
			}
            // The counter grows by 10 per second while the button is held and resets after passing
            // 1, whether or not a bullet was spawned.
            fireRate += 1*(Time.deltaTime * 10);
			if (fireRate > 1 && ammo > 0){
				if(enemys.Count > 0){
					ammo--;
					GameObject bulletTank = Instantiate(bullet, GameObject.Find ("j3BulletSpawn").transform.position, GameObject.Find ("j3BulletSpawn").transform.rotation)as GameObject;
					bulletTank.tag = "bullet";
					// Bullets always spawn while an enemy is listed, but they only home on the
					// selected enemy when it is within 15 units and its lookAtMesh is visible.
					if(Vector3.Distance(transform.position, enemys[currentTarget].transform.position) < 15 && enemys[currentTarget].transform.Find ("lookAtMesh").renderer.isVisible){
						bulletTank.GetComponent<Bullet>().SetTarget(enemys[currentTarget]);	
					}	
				}	
				fireRate = 0;
			}
		}else if (!Input.GetMouseButtonDown(0)){
			GameObject.Find ("AlienPulseRifle").audio.Stop ();	
		}	
	}
	
	public int GetAmmo(){
		return ammo;	
	}
	
	public static int GetCurrentTarget(){
		return currentTarget;
	}
	
	public static List<GameObject> GetEnemyList(){
		return enemys;	
	}
	
	public int GetHealth(){
		return health;
	}
	
	public int GetMissleAmmo (){
		return missleAmmo;		
	}
	
	void Movement(){
		if(state != "die" && Cam.gameState != "victory"){
			// The upward force of 400 is applied once per jump; the jump animation then plays
			// every frame until landing.
			if(airborne == false && Input.GetKey ("space")){
				airborne = true;
				rigidbody.AddForce(0,400,0);	
				transform.Find ("sndJump").audio.Play ();
			}	
			
			if(airborne==true){
				animation.CrossFade ("jump");	
			}
			
			// Only one direction moves the player per frame, checked in the order up, down, left,
			// right; forward uses fSpeed 5, while backward and strafing use bSpeed 0.8, in units
			// per second.
			if(up){
				if(airborne==false){
					transform.Translate(0,0,fSpeed*Time.deltaTime);
					animation.CrossFade ("runF");
					state="run";
				} else {
					transform.Translate(0,0,fSpeed*Time.deltaTime);
				}
			} else if (down){
				if(airborne==false){
					transform.Translate(0,0,-bSpeed*Time.deltaTime);
					animation.CrossFade ("runB");	
					state="run";
				} else {
					transform.Translate(0,0,-bSpeed*Time.deltaTime);
				}
			} else if (left){
				if(airborne==false){
					transform.Translate(-bSpeed*Time.deltaTime,0,0);
					animation.CrossFade ("strafeL");	
					state="run";
				} else {
					transform.Translate(-bSpeed*Time.deltaTime,0,0);
				}
			} else if (right){
				if(airborne==false){
					transform.Translate(bSpeed*Time.deltaTime,0,0);
					animation.CrossFade ("strafeR");	
					state="run";
				} else {
					transform.Translate(bSpeed*Time.deltaTime,0,0);
				}
			} else if (airborne==true){
				animation.Play ("jump");
				state="jump";
			} else {
				state="idle";
				animation.Play ("idle");
			}				
			transform.Rotate (0, Input.GetAxis("Mouse X"),0);
		}
	}

	// Use this for initialization
	void Start () {
		Screen.lockCursor = true;
		GameObject.Find ("particleJetpackPrefab").renderer.enabled = false;
		adMobUIManagerObj = GameObject.Find ("AdMobUIManager");
		adMobUIManager = adMobUIManagerObj.GetComponent<AdMobUIManager>();
	}
	
	void OnCollisionEnter(Collision other){
		// player can't jump until player touches the ground
		if(other.gameObject.tag == "ground"){
			airborne = false;
			if(state == "run" && !audio.isPlaying){
				audio.Play ();	
			}
		}	
	}
	
	void OnTriggerEnter (Collider other){
		if(other.tag == "powerUpHealth"){
			PowerUpMaker.healthQue--;	
			transform.Find ("j3EnemyLookPoint").audio.Play ();
			health += 50;
		}
		if(other.tag == "powerUpAmmo"){
			PowerUpMaker.ammoQue--;	
			transform.Find ("j3EnemyLookPoint").audio.Play ();
			ammo+=100;
		}
		if(other.tag == "powerUpMissle"){
			PowerUpMaker.jetPackQue--;	
			transform.Find ("j3EnemyLookPoint").audio.Play ();
			missleAmmo+=4;
		}	
		
		if(other.tag == "bulletEnemy"){
			health--;
		}	
	}
	
	/// <summary>
	/// Clamps to the range 0 to newLimit; a health pickup at 480 gives 530, which the next Update
	/// cuts to 500.
	/// </summary>
	void RestrictValues(ref int newValue, int newLimit){
		if(newValue > newLimit){
			newValue = newLimit;	
		} else if (newValue < 0){
			newValue = 0;	
		}	
	}
	
	void SelectTarget(){
		if(Input.GetKeyDown ("f")){
			currentTarget++;	
			// Wraps to 0 after the last enemy; with an empty list Count-1 is -1, so the index
			// always returns to 0.
			if(currentTarget > enemys.Count-1){
				currentTarget = 0;	
			}
		}	
	}
	
	public static void SetCurrentTarget(int newTarget){
		currentTarget = newTarget;	
		if(currentTarget < 0){
			currentTarget = 0;	
		}else if (currentTarget > enemys.Count-1){
			currentTarget = Mathf.Max (enemys.Count-1, 0);	
		}	
	}
	
	void ShowJetPackFlames(){
		if(airborne == true){						
			GameObject.Find ("particleJetpackPrefab").renderer.enabled = true;			
			GameObject.Find ("particleJetpack2").renderer.enabled = true;			
			GameObject.Find ("particleJetpackSmoke2").renderer.enabled = true;			
			GameObject.Find ("particleJetpackSmoke").renderer.enabled = true;				
		} else if (airborne == false){	
			GameObject.Find ("particleJetpackPrefab").renderer.enabled = false;			
			GameObject.Find ("particleJetpack2").renderer.enabled = false;			
			GameObject.Find ("particleJetpackSmoke2").renderer.enabled = false;			
			GameObject.Find ("particleJetpackSmoke").renderer.enabled = false;					
		}		
	}
	
	void Sound(){
		if(Input.GetMouseButtonDown(0)){
			GameObject.Find ("AlienPulseRifle").audio.Play ();
		} else if (Input.GetMouseButtonUp(0)){
			GameObject.Find ("AlienPulseRifle").audio.Stop ();	
		}	
	}
	
	void Stomp(){
		if(up||down||left||right){
			if(!audio.isPlaying){
				audio.Play ();	
			}
		} else if(!up||!down||!left||!right){
			audio.Stop ();	
		}else if(airborne==true){
			audio.Stop ();	
		}	
	}
	
	void Update (){
		WinCondition ();
		Stomp ();
		Movement ();
		FirePulseRifle ();
		FireHomingMissles ();
		ShowJetPackFlames ();
		SelectTarget ();
		RestrictValues (ref ammo, ammoMax);
		RestrictValues (ref missleAmmo, missleAmmoMax);
		RestrictValues (ref health, healthMax);
		if(Input.GetKeyDown ("escape") && Cam.gameState=="mainMenu"){
			Application.Quit ();
		}	
	}
		
	void WinCondition(){
		// Health below 1 loads level 3; when no objects named eyeBot or SentryGun remain, level 2
		// loads instead. In both cases the AdMob manager is notified first.
		if(health < 1){
			adMobUIManager.OnGameOver();
			Application.LoadLevel (3);
		}
		else if (GameObject.Find ("eyeBot")==null && GameObject.Find ("SentryGun")==null){
			adMobUIManager.OnGameOver();
			Application.LoadLevel(2);
		}
	}
}
