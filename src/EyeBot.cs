/*
 * Runs one enemy bot each frame. It dies at health below 1 or when a missile sets its state, turns
 * toward J3 and fires homing bullets when it has a clear line to J3, and keeps itself in J3's
 * static enemy list while it is visible and within 15 units. Update runs the steps in a fixed
 * order, so a bot marked to die leaves the list and is destroyed before the shooting and targeting
 * steps run that frame. The lock-on cursor is created and destroyed here, and hasLockOn and
 * isTarget stop a second cursor from being made.
 */
using UnityEngine;

public class EyeBot : MonoBehaviour {
	
	public GameObject bullet;
	public GameObject explosion;
	public GameObject lockOn;
	public int enemyTargetIndex;
	public Transform theTarget;
	
	private float theSpeed = 2.0f;
	private int health = 30;
	private int currentNode = 1;
	private float dist;
	private float fireRate;
	private string state = "idle";
	private string audioState = "ready";
	private GameObject lockOnCursor;
	private bool hasLockOn;
	private bool inTargetList;
	private bool isTarget;
	private int nodePath;
	private int id;
	private RaycastHit hit = new RaycastHit ();
	
	// Use this for initialization
	void Start () {

	}
	
	/// <summary>
	/// List.Add does not check for an existing entry, so if the bot is already listed the scan
	/// leaves enemyTargetIndex at the last matching position.
	/// </summary>
	void AddToJ3EnemyList(){
		J3.GetEnemyList().Add (this.gameObject);
		for (int i=0; i<J3.GetEnemyList().Count; i++) {
			if(this.gameObject == J3.GetEnemyList()[i]){
				enemyTargetIndex = i;	
			}	
		}
		inTargetList = true;
	}
	
	void AudioState (){
		if(audioState == "play"){
			transform.Find ("lookAtMesh/gun").audio.Play ();
			audioState = "wait";	
		}	
	}
	
	void CheckTargetStatus(){
		if(state != "die" && GameObject.Find ("J3") != null){
			// Positions shift whenever another bot is removed, so the index is looked up again
			// each frame before it is compared with J3's current target.
			for (int i=0; i<J3.GetEnemyList().Count; i++) {
				if(J3.GetEnemyList()[i] == this.gameObject){
					enemyTargetIndex = i;	
				}	
			}	
				
			if(Vector3.Distance (transform.position, GameObject.Find ("J3").transform.position) > 15){
				if(inTargetList == true){
					DeleteFromJ3EnemyList ();			
				}	
			} else if (Vector3.Distance (transform.position, GameObject.Find ("J3").transform.position) < 15){
				if (inTargetList == false){
					if(renderer.isVisible == true){
						AddToJ3EnemyList ();
					}else if (renderer.isVisible == false){
						DeleteFromJ3EnemyList();
					}	
				} else if(inTargetList == true){
					// Only the bot whose list position equals J3's current target keeps a cursor;
					// every other listed bot drops its cursor here.
					if(enemyTargetIndex == J3.GetCurrentTarget()){
						if (renderer.isVisible == true){
							if(hasLockOn == false){
								MakeCursor ();
							}	
								
						} else if (renderer.isVisible == false){
							DeleteFromJ3EnemyList();
						}			
					} else if(J3.GetCurrentTarget() != enemyTargetIndex){
						if(hasLockOn == true){
							DestroyCursor();
						}	
					}	
				}	
			}	
		}
	}
	
	void DeleteFromJ3EnemyList(){
		J3.GetEnemyList().Remove (this.gameObject);
		// keeps J3's current target within the shorter list
		J3.SetCurrentTarget (J3.GetCurrentTarget ());
		DestroyCursor ();
		inTargetList = false;
	}
	
	void DestroyCursor(){
		Destroy (lockOnCursor);
		isTarget = false;
		hasLockOn = false;
	}
	
	/// <summary>
	/// A bot at health 0, or one marked by MissleDamage, spawns an explosion and leaves the enemy
	/// list, so J3's target index is clamped, and then it is destroyed.
	/// </summary>
	void DestroyEyeBot(){
		if(health < 1){
			state = "die";	
		}
		if(state == "die"){
			Instantiate (explosion, transform.position, transform.rotation);
			DeleteFromJ3EnemyList ();
			Destroy (this.gameObject);
		}	
	}
	
	void Fire(){
		// The counter grows by 6 per second and resets after passing 1, so at a steady frame rate
		// the bot fires a little under six bullets a second while state is shoot.
		fireRate += 1*(Time.deltaTime * 6);
		if(fireRate > 1){
			fireRate = 0;
			GameObject enemyBullet = Instantiate (bullet, transform.Find ("bulletSpawn").transform.position, transform.Find ("bulletSpawn").transform.rotation)as GameObject;
			enemyBullet.tag = "bulletEnemy";
			enemyBullet.GetComponent<Bullet>().SetTarget (GameObject.Find ("J3"));
		}	
	}
	
	public int GetTargetIndex(){
		return enemyTargetIndex;
	}
	
	public bool GetTargetList (){
		return inTargetList;	
	}
	
	void IsCurrentTarget(){
		if (hasLockOn == false && isTarget == true){
			MakeCursor ();	
		}
	}
	
	void MakeCursor(){
		GameObject cursor = Instantiate (lockOn, GameObject.Find ("Main Camera").transform.position, GameObject.Find ("Main Camera").transform.rotation)as GameObject;
		cursor.GetComponent<LockOn>().SetTarget (this.gameObject);		
		lockOnCursor = cursor;
		isTarget = true;
		hasLockOn = true;
	}
	
	public void MissleDamage(){
		state = "die";
	}
	
	// Remove from the target list when out of camera view
	void OnBecameInvisible(){		
		DeleteFromJ3EnemyList ();
		// After the removal, the loop sets the current target to every non-null index in turn, so
		// it ends on the highest one; with three live entries it becomes 2.
		for (int i=0; i<J3.GetEnemyList().Count; i++) {
			if(J3.GetEnemyList()[i] != null){
				J3.SetCurrentTarget(i);		
			}	
		}

	}
	
	void OnBecameVisible (){
		AddToJ3EnemyList ();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "bullet"){
			transform.Find ("lookAtMesh").audio.Play ();
			health--;	
		}	
	}
	
	void PatrolArea(){
		if(state == "patrol"){
			animation.Play ("idle");
		} else if(state=="shoot"){
			animation.Play ("shoot");
			Fire ();
			if(GameObject.Find ("J3") != null){
				if(Vector3.Distance(this.gameObject.transform.position, GameObject.Find ("J3").transform.position) > 20){
					state = "patrol";
				}	
			}	
		}	
	}	
	
	public void SetID(int id){
		name += id.ToString ();
		nodePath = id;
	}
	
	public int SetTargetIndex(int newIndex){
		enemyTargetIndex = newIndex;
		return newIndex;
	}
	
	void ShootAtJ3(){
		if( state != "die"){
			if(GameObject.Find ("J3") != null){
				// The bot only turns and shoots when the first collider on the line to theTarget
				// is named J3, J3 is lower than the bot, and J3 is under 20 units away.
				if(Physics.Linecast (transform.position, theTarget.transform.position, out hit)){
					if(hit.collider.gameObject.name == "J3"){
						Vector3 enemyPos = theTarget.transform.position;
						if(enemyPos.y < transform.position.y){
							float dist = Vector3.Distance(this.gameObject.transform.position, GameObject.Find ("J3").transform.position);
							if (dist < 20){
								Quaternion rotation = Quaternion.LookRotation(theTarget.position - transform.position);
								transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
								Vector3 targetDir = theTarget.position - transform.position;
								// Shooting starts only once the slerp has brought the bot's facing
								// within 20 degrees of J3; until then the bot keeps turning by
								// twice the frame time.
								if(Vector3.Angle (targetDir, transform.forward) < 20){
									state = "shoot";	
									if(!transform.Find ("lookAtMesh/gun").audio.isPlaying){
										audioState = "play";
									}	
								}	
							} else if(dist > 20){
								state = "patrol";
							}	
						}	
					}	
				}	
				
			} else {
				state = "patrol";	
			}
		}	
	}	
	
	// Update is called once per frame
	void Update () {
		DestroyEyeBot ();
		PatrolArea ();
		ShootAtJ3 ();	
		AudioState ();
		CheckTargetStatus ();
		IsCurrentTarget ();
	}
}
