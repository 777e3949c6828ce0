using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state and the scripts' static fields are shared: one class, so the tests run one at a time.
public class JobTests {
	static readonly string[] Keys = { "space", "f", "escape", "mouse 0", "mouse 1" };

	// Loads a level of the example as a fresh start, with every key released.
	static void Start(int level) {
		foreach (var key in Keys) Input.Hold(key, false);
		foreach (var axis in new[] { "Horizontal", "Vertical", "Mouse X" }) Input.SetAxis(axis, 0);
		Host.pointer = null;
		Host.Frame();
		Application.quit = false;
		Cam.gameState = "mainMenu";
		J3.GetEnemyList().Clear();
		J3.SetCurrentTarget(0);
		Host.levels = Levels.Build;
		Host.Load(level);
	}

	static void Run(int frames) { for (int i = 0; i < frames; i++) Host.Frame(); }
	static void Press(string key) {
		Input.Hold(key, true);
		Run(1);
		Input.Hold(key, false);
		Run(1);
	}
	static void Click(string icon) { Host.pointer = icon; Press("mouse 0"); }
	static GameObject Find(string name) => GameObject.Find(name);
	static J3 Player => Find("J3").GetComponent<J3>();
	static int Count(string name) => Host.Live().Count(g => g.name == name);
	static string[] Listed => J3.GetEnemyList().Select(e => e.name).ToArray();

	static void Walk(string axis, float value, int frames) {
		Input.SetAxis(axis, value);
		Run(frames);
		Input.SetAxis(axis, 0);
		Run(2);
	}

	[Fact]
	public void MainMenuIconsGrowAndStartTheGame() {
		Start(0);
		var icon = Find("iconStart");
		Host.pointer = "iconStart";
		Run(1);
		Assert.Equal(1.05f, icon.transform.localScale.x, 3);
		Assert.True(icon.audio.isPlaying);
		Host.pointer = null;
		Run(1);
		Assert.Equal(1f, icon.transform.localScale.y, 3);
		Click("iconControls");
		Assert.Equal("controls", Cam.gameState);
		AudioSource menu = Find("menuMusic").audio, city = Find("cityMusic").audio;
		Click("iconStart");
		Assert.Equal(("play", 1, false, true), (Cam.gameState, Application.loadedLevel, menu.isPlaying, city.isPlaying));
	}

	[Fact]
	public void RetryPlaysAgainAndMainMenuGoesBack() {
		Start(3);
		Click("iconRetry");
		Assert.Equal(("play", 1), (Cam.gameState, Application.loadedLevel));
		Start(2);
		GameObject camera = Find("Camera"), gui = Find("allGUI");
		Cam.gameState = "victory";
		Click("iconMainMenu");
		Assert.Equal(("mainMenu", 0, "oldCamera", "oldGUI"), (Cam.gameState, Application.loadedLevel, camera.name, gui.name));
	}

	[Fact]
	public void StickWalksJ3AndMouseTurnsIt() {
		Start(1);
		Run(1);
		Walk("Vertical", 1, 50);
		Assert.Equal(5f, Find("J3").transform.position.z, 1);
		Assert.True(Player.animation.IsPlaying("idle"));
		Input.SetAxis("Mouse X", 90);
		Run(1);
		Input.SetAxis("Mouse X", 0);
		Walk("Vertical", 1, 10);
		Assert.Equal(1f, Find("J3").transform.position.x, 1);
	}

	[Fact]
	public void StickPicksTheDominantAxisUntilReleased() {
		Start(1);
		Run(1);
		Input.SetAxis("Horizontal", -0.8f);
		Input.SetAxis("Vertical", 0.3f);
		Run(51);
		Assert.True(Player.animation.IsPlaying("strafeL"));
		Assert.Equal(-0.8f, Find("J3").transform.position.x, 1);
		Input.SetAxis("Horizontal", 0.3f);
		Input.SetAxis("Vertical", -0.8f);
		Run(50);
		Assert.True(Player.animation.IsPlaying("runB"));
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		Run(20);
		Vector3 at = Find("J3").transform.position;
		Assert.Equal((-0.8f, -0.8f), (MathF.Round(at.x, 1), MathF.Round(at.z, 1)));
	}

	[Fact]
	public void JumpShowsFlamesUntilJ3Lands() {
		Start(1);
		Run(1);
		Press("space");
		Run(20);
		Assert.True(Find("J3").transform.position.y > 2);
		Assert.True(Find("particleJetpackSmoke2").renderer.enabled);
		Run(100);
		Assert.Equal(1f, Find("J3").transform.position.y, 2);
		Assert.False(Find("particleJetpackPrefab").renderer.enabled);
		Press("space");
		Run(10);
		Assert.True(Find("J3").transform.position.y > 1.5f);
	}

	[Fact]
	public void PulseRifleShootsTheTargetDown() {
		Start(1);
		Run(2);
		Input.Hold("mouse 0", true);
		Run(1);
		Assert.True(Find("AlienPulseRifle").audio.isPlaying);
		Run(300);
		Assert.Equal(1, Count("eyeBot"));
		Assert.InRange(Player.GetAmmo(), 1450, 1470);
		Assert.DoesNotContain("eyeBot", Listed);
	}

	[Fact]
	public void RifleSpendsNoAmmoWithNoEnemyListed() {
		Start(1);
		Input.Hold("mouse 0", true);
		Run(50);
		Input.SetAxis("Mouse X", 180);
		Run(1);
		Input.SetAxis("Mouse X", 0);
		Run(20);
		Assert.Empty(J3.GetEnemyList());
		int ammo = Player.GetAmmo();
		Run(50);
		Assert.Equal(ammo, Player.GetAmmo());
	}

	[Fact]
	public void MissilesHomeOnTheTarget() {
		Start(1);
		Run(2);
		Press("mouse 1");
		Assert.Equal((48, 2), (Player.GetMissleAmmo(), Count("missle(Clone)")));
		Run(100);
		Assert.Equal((1, 0), (Count("eyeBot"), Count("missle(Clone)")));
	}

	[Fact]
	public void MissileDamageGoesToTheBotItStrikes() {
		Start(1);
		Run(2);
		Walk("Vertical", 1, 50);
		Press("f");
		var shield = Find("eyeBot");
		shield.transform.position = new Vector3(0, 1.5f, 7.5f);
		shield.GetComponent<Collider>().size = new Vector3(4, 2, 1);
		Press("mouse 1");
		Run(30);
		Assert.Equal((1, 1, 0), (Count("SentryGun"), Count("eyeBot"), Count("missle(Clone)")));
	}

	[Fact]
	public void TargetsJoinLeaveAndCycleWithALockOnCursor() {
		Start(1);
		Run(2);
		Assert.Equal(new[] { "eyeBot" }, Listed);
		Walk("Vertical", 1, 50);
		Assert.Equal(new[] { "eyeBot", "SentryGun" }, Listed);
		Press("f");
		Assert.Equal(1, J3.GetCurrentTarget());
		Run(60);
		var cursor = Find("lockOn(Clone)");
		Assert.Equal(1, Count("lockOn(Clone)"));
		Assert.True(Vector3.Distance(cursor.transform.position, Find("SentryGun").transform.position) < 1);
		Press("f");
		Assert.Equal(0, J3.GetCurrentTarget());
		Input.SetAxis("Mouse X", -1);
		Run(45);
		Assert.Equal(new[] { "eyeBot", "eyeBot" }, Listed);
		// The last listed is the target when the first, still in view, goes beyond 15 units.
		Input.SetAxis("Mouse X", 0);
		Press("f");
		GameObject first = Find("eyeBot"), eye = Find("Main Camera");
		first.transform.position = eye.transform.position + (first.transform.position - eye.transform.position) * 3;
		Run(1);
		Press("mouse 1");
		Assert.Equal((0, 48), (J3.GetCurrentTarget(), Player.GetMissleAmmo()));
	}

	[Fact]
	public void TargetBoundsHoldWithAnEmptyList() {
		Start(1);
		Input.Hold("f", true);
		Run(1);
		Assert.Equal(0, J3.GetCurrentTarget());
		J3.SetCurrentTarget(-2);
		Assert.Equal(0, J3.GetCurrentTarget());
	}

	[Fact]
	public void EnemiesShootJ3() {
		Start(1);
		Run(150);
		Assert.InRange(Player.GetHealth(), 400, 490);
		Assert.True(Find("eyeBot").GetComponent<Animation>().IsPlaying("shoot"));
	}

	[Fact]
	public void EnemiesHoldFireBelowJ3BeyondRangeOrWithoutALine() {
		Start(1);
		var bots = Host.Live().Where(g => g.GetComponent<EyeBot>() != null).ToArray();
		bots[0].transform.position = new Vector3(0, 0.5f, 10);
		bots[1].transform.position = new Vector3(0, 5, 21.5f);
		var wall = new GameObject("wall");
		wall.AddComponent<Collider>().size = new Vector3(4, 4, 1);
		wall.transform.position = new Vector3(-6, 3, 1);
		Run(200);
		Assert.Equal((500, 0), (Player.GetHealth(), Count("bullet(Clone)")));
	}

	[Fact]
	public void PickupsAddAndAreMadeAgain() {
		Start(1);
		Run(2);
		for (int i = 0; i < 3; i++) Press("mouse 1");
		Assert.Equal(44, Player.GetMissleAmmo());
		Input.SetAxis("Vertical", -1);
		while (Player.GetMissleAmmo() == 44) Run(1);
		Assert.Equal(48, Player.GetMissleAmmo());
		Run(1);
		Assert.Equal(1, Count("powerUpMissle(Clone)"));
	}

	[Fact]
	public void RestrictValuesClampsAtBothEnds() {
		var restrict = typeof(J3).GetMethod("RestrictValues", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (var (value, clamped) in new[] { (1550, 1500), (-2, 0), (700, 700) }) {
			var args = new object[] { value, 1500 };
			restrict.Invoke(new J3(), args);
			Assert.Equal(clamped, args[0]);
		}
	}

	[Fact]
	public void LosingAllHealthIsGameOver() {
		Start(1);
		for (int i = 0; i < 3000 && Application.loadedLevel == 1; i++) Host.Frame();
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void DestroyingEveryEnemyIsVictory() {
		Start(1);
		Run(2);
		Press("mouse 1");
		Walk("Vertical", 1, 50);
		Press("f");
		Press("mouse 1");
		Run(150);
		Input.SetAxis("Mouse X", -1);
		Run(45);
		Input.SetAxis("Mouse X", 0);
		Press("mouse 1");
		Run(150);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void EscapeQuitsOnlyInTheMainMenuState() {
		Start(1);
		Cam.gameState = "play";
		Press("escape");
		Assert.False(Application.quit);
		Cam.gameState = "mainMenu";
		Press("escape");
		Assert.True(Application.quit);
	}
}
