using UnityEngine;

public class PowerUpMaker : MonoBehaviour {
	
	public GameObject powerUpHealth;
	public GameObject powerUpAmmo;
	public GameObject powerUpMissle;
	// the spawn points of the health, ammo and missle power ups, in that order
	public Transform[] spawnPoints;
	
	// J3 takes one off when it uses a power up of that kind
	public static int healthQue;
	public static int ammoQue;
	public static int jetPackQue;
	
	// Use this for initialization
	void Start () {
		healthQue = 0;
		ammoQue = 0;
		jetPackQue = 0;
	}
	
	void MakePowerUp (GameObject powerUp, int index){
		GameObject newPowerUp = Instantiate (powerUp, spawnPoints[index].position, spawnPoints[index].rotation)as GameObject;
		newPowerUp.GetComponent<PowerUp>().SetIndex (index);
	}
	
	// Update is called once per frame
	void Update () {
		// keep one power up of each kind in the level
		if(healthQue < 1){
			MakePowerUp (powerUpHealth, 0);
			healthQue++;
		}
		if(ammoQue < 1){
			MakePowerUp (powerUpAmmo, 1);
			ammoQue++;
		}
		if(jetPackQue < 1){
			MakePowerUp (powerUpMissle, 2);
			jetPackQue++;
		}
	}
}
