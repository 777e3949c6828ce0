// The engine's part of the levels: builds each level from GameObjects and the project's components.
// No art is made: a mesh or a sound is an empty placeholder component.
using UnityEngine;

public static class Levels {
	public static void Build(int level) {
		if (level == 0) {
			var menuMusic = Make("menuMusic", 0, 0, 0);
			menuMusic.AddComponent<AudioSource>().Play();
			var cityMusic = Make("cityMusic", 0, 0, 0);
			cityMusic.AddComponent<AudioSource>();
			Icon("iconStart", menuMusic, cityMusic);
			Icon("iconControls", menuMusic, cityMusic);
		} else if (level == 1) {
			Game();
		} else {
			Make("Camera", 0, 0, 0);
			Make("allGUI", 0, 0, 0);
			var cityMusic = Make("cityMusic", 0, 0, 0);
			cityMusic.AddComponent<AudioSource>();
			Icon("iconRetry", null, cityMusic);
			Icon("iconMainMenu", null, cityMusic);
		}
	}

	static void Icon(string name, GameObject menuAudio, GameObject cityAudio) {
		var icon = Make(name, 0, 0, 0);
		icon.AddComponent<AudioSource>();
		var menus = icon.AddComponent<Menus>();
		menus.menuAudio = menuAudio;
		menus.cityAudio = cityAudio;
	}

	static void Game() {
		Box(Make("ground", 0, -0.5f, 0, null, "ground"), 100, 1, 100, false);
		var explosion = Prefab("explosion", "Untagged", 0);
		var bullet = Prefab("bullet", "bullet", 0.2f);
		bullet.AddComponent<Bullet>();
		var missle = Prefab("missle", "missle", 0.1f);
		missle.AddComponent<AudioSource>();
		missle.AddComponent<Missle>().explosion = explosion;
		var lockOn = Prefab("lockOn", "Untagged", 0);
		lockOn.AddComponent<LockOn>();

		var j3 = Make("J3", 0, 1, 0, null, "J3");
		var player = j3.AddComponent<J3>();
		player.bullet = bullet;
		player.missle = missle;
		player.explosion = explosion;
		j3.AddComponent<AudioSource>();
		j3.AddComponent<Animation>();
		j3.AddComponent<Rigidbody>();
		Box(j3, 1, 2, 1, false);
		Make("Main Camera", 0, 2, -5, j3).AddComponent<Cam>();
		Make("j3BulletSpawn", 0, 0.5f, 1, j3);
		Make("missleSpawnL", -0.8f, 0.5f, 0.5f, j3);
		Make("missleSpawnR", 0.8f, 0.5f, 0.5f, j3);
		foreach (var name in new[] { "sndJump", "j3EnemyLookPoint", "AlienPulseRifle" })
			Make(name, 0, 1, 0, j3).AddComponent<AudioSource>();
		foreach (var name in new[] { "particleJetpackPrefab", "particleJetpack2", "particleJetpackSmoke", "particleJetpackSmoke2" })
			Make(name, 0, 0.5f, -0.5f, j3).AddComponent<Renderer>();

		Make("Movejoystick", 0, 0, 0).AddComponent<EasyJoystick>().joystickName = "Movejoystick";
		Make("AdMobUIManager", 0, 0, 0).AddComponent<AdMobUIManager>();
		// One enemy in range and in view at the start; the sentry gun joins when J3 walks
		// forward, the second eyeBot when J3 turns left.
		Enemy<EyeBot>("eyeBot", "eyeBot", 0, 5, 10, j3, bullet, explosion, lockOn);
		Enemy<SentryGun>("SentryGun", "sentryGun", 10, 5, 15, j3, bullet, explosion, lockOn);
		Enemy<EyeBot>("eyeBot", "eyeBot", -12, 5, 2, j3, bullet, explosion, lockOn);

		var maker = Make("PowerUpMaker", 0, 0, 0).AddComponent<PowerUpMaker>();
		maker.powerUpHealth = Prefab("powerUpHealth", "powerUpHealth", 1);
		maker.powerUpAmmo = Prefab("powerUpAmmo", "powerUpAmmo", 1);
		maker.powerUpMissle = Prefab("powerUpMissle", "powerUpMissle", 1);
		foreach (var pickup in new[] { maker.powerUpHealth, maker.powerUpAmmo, maker.powerUpMissle })
			pickup.AddComponent<PowerUp>();
		maker.spawnPoints = new[] { Make("healthSpawn", 2, 1, -0.8f).transform, Make("ammoSpawn", -2, 1, -0.8f).transform, Make("missleSpawn", 0, 1, -2.5f).transform };
	}

	static void Enemy<T>(string name, string tag, float x, float y, float z, GameObject j3, GameObject bullet, GameObject explosion, GameObject lockOn) where T : EyeBot, new() {
		var enemy = Make(name, x, y, z, null, tag);
		var bot = enemy.AddComponent<T>();
		bot.bullet = bullet;
		bot.explosion = explosion;
		bot.lockOn = lockOn;
		bot.theTarget = j3.transform;
		enemy.AddComponent<Renderer>();
		enemy.AddComponent<Animation>();
		Box(enemy, 1, 1, 1, false);
		var mesh = Make("lookAtMesh", 0, 0, 0, enemy);
		mesh.AddComponent<Renderer>();
		mesh.AddComponent<AudioSource>();
		Make("gun", 0, 0, 0.4f, mesh).AddComponent<AudioSource>();
		Make("bulletSpawn", 0, 0, 1, enemy);
	}

	// A prefab is kept out of the scene; its clones join it.
	static GameObject Prefab(string name, string tag, float size) {
		var prefab = Make(name, 0, 0, 0, null, tag);
		prefab.SetActive(false);
		if (size > 0) Box(prefab, size, size, size, true);
		return prefab;
	}

	static void Box(GameObject g, float x, float y, float z, bool trigger) {
		var box = g.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
}
