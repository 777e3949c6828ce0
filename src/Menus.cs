/*
 * Makes a 3D object act as a menu button. Hovering plays its sound and grows it by 0.05 on x and
 * y, and leaving shrinks it back. A left click picks an action by the object's name and sets
 * Cam.gameState; start, retry and main menu also load a level.
 */
using UnityEngine;

public class Menus : MonoBehaviour {
	
	public GameObject menuAudio;
	public GameObject cityAudio;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseEnter () {
		audio.Play (); 
		transform.localScale += new Vector3(0.05f, 0.05f, 0.0f);
	}
	
	void OnMouseExit () {
		transform.localScale -= new Vector3(0.05f, 0.05f, 0.0f);
	}
	
	void OnMouseOver () {
		if(Input.GetMouseButtonDown (0)){
			if(this.gameObject.name == "iconStart"){
				menuAudio.audio.Stop ();
				cityAudio.audio.Play ();
				Cam.gameState = "play";
				Application.LoadLevel (1);
			}	
			if(this.gameObject.name == "iconControls"){
				Cam.gameState = "controls";	
			}
			if(this.gameObject.name == "iconRetry"){
				Cam.gameState = "play";	
				cityAudio.audio.Play ();
				Application.LoadLevel (1);
			}	
			if(this.gameObject.name == "iconMainMenu"){
				Cam.gameState = "mainMenu";
				GameObject.Find ("Camera").name = "oldCamera";	
				GameObject.Find ("allGUI").name = "oldGUI";					
				Application.LoadLevel (0);				
			}	
		}			
	}	
	
	// Update is called once per frame
	void Update () {
	
	}
}
