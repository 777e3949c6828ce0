// Stand-in for the ad manager: the ad service is not rebuilt, and no ad is ever shown.
using UnityEngine;

public class AdMobUIManager : MonoBehaviour {
	public void OnGameOver() {
		Debug.Log("AdMobUIManager stand-in: game over, no ad is shown");
	}
}
