// Part of a stand-in for the Unity engine: bodies, colliders, cameras, lights, look and sound.

namespace UnityEngine {
	public class Rigidbody : Component {
		Vector3 _velocity;
		internal bool sleeping = true;

		// A body given a velocity or a force wakes and falls until it rests (see Engine.Physics).
		public Vector3 velocity {
			get => _velocity;
			set {
				_velocity = value;
				if (value != Vector3.zero) sleeping = false;
			}
		}
		public Vector3 angularVelocity { get; set; }
		public bool freezeRotation { get; set; }

		public void AddTorque(Vector3 torque) => angularVelocity += torque;
		public bool IsSleeping() => sleeping;
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider { }

	public class Collision {
		public Vector3 relativeVelocity { get; internal set; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
	}

	public static class Physics {
		// The nearest enabled collider of an active object whose box (position, |lossyScale|) the ray meets.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = default;
			float best = float.PositiveInfinity;
			foreach (Collider c in Engine.colliders) {
				if (!c.Alive || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				float t = Engine.BoxHit(ray, c.transform.position, Engine.Abs(c.transform.lossyScale));
				if (t < best) {
					best = t;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}

	// A plain orthographic view: one screen unit is one world unit, origin at the camera.
	public class Camera : Behaviour {
		public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position + transform.right * p.x + transform.up * p.y, transform.forward);
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.right * p.x + transform.up * p.y + transform.forward * p.z;
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 d = w - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right), Vector3.Dot(d, transform.up), Vector3.Dot(d, transform.forward));
		}
	}

	public class Light : Behaviour { }

	public class Material : Object {
		public Material() { name = ""; }
	}

	public class Renderer : Component {
		public Material material { get; set; }
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public sealed class AudioClip : Object {
		public AudioClip() { name = ""; }
	}

	// Records what would play; no sound.
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed;
		public int playCount;

		public void Play() {
			isPlaying = true;
			lastPlayed = clip;
			playCount++;
		}

		public void PlayOneShot(AudioClip clip) {
			lastPlayed = clip;
			playCount++;
		}

		public void Stop() => isPlaying = false;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; } = "";
	}
}
