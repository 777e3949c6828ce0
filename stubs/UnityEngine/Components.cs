// Stand-in for the Unity engine: the built-in components that the scripts use. No sound is played and nothing is drawn.
namespace UnityEngine {
	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Keeps the name of the clip last played.
	public class Animation : Component {
		string clip;
		public void Play(string name) { clip = name; }
		public void CrossFade(string name) { clip = name; }
		public bool IsPlaying(string name) => clip == name;
	}

	// Visible while enabled and within the view of the "Main Camera" (see Host).
	public class Renderer : Component {
		public bool enabled = true;
		public bool isVisible => Host.visible.Contains(this);
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		// A force, as Unity's default mode, for one step on a mass of 1.
		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * Time.deltaTime; }
	}

	// An axis-aligned box around the object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Texture2D : Object { }
}
