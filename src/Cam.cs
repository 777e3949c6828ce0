using UnityEngine;

public class Cam : MonoBehaviour {
	
	// The screen the game is on: "mainMenu", "play", "controls", "gameOver" or "victory".
	public static string gameState = "mainMenu";
}
