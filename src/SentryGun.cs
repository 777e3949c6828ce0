using UnityEngine;

// A sentry gun is targeted, shot and destroyed as an eyeBot is.
public class SentryGun : EyeBot {
	
}
