// Stand-in for Unity's physics, rendering, audio, animation, UI, navigation and scene loading
// (UnityEngine and its .Events, .UI, .AI, .SceneManagement). Nothing is drawn; sounds are printed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine {
	/// <summary>
	/// Host moves a body only by its velocity; unlike Unity, gravity and collisions never act on
	/// it.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position - size / 2;
		internal bool Overlaps(BoxCollider other) {
			for (int k = 0; k < 3; k++) if (min[k] >= other.min[k] + other.size[k] || other.min[k] >= min[k] + size[k]) return false;
			return true;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest box on the mask's layers that the ray enters from outside within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized;
			foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				float near = 0, far = maxDistance;
				Vector3 normal = Vector3.zero;
				for (int k = 0; k < 3; k++) {
					float lo = c.min[k] - origin[k], hi = lo + c.size[k];
					if (d[k] == 0) {
						if (lo > 0 || hi < 0) far = -1;
						continue;
					}
					float enter = Math.Min(lo / d[k], hi / d[k]);
					if (enter > near) {
						near = enter;
						normal = Vector3.zero;
						normal[k] = -Math.Sign(d[k]);
					}
					far = Math.Min(far, Math.Max(lo / d[k], hi / d[k]));
				}
				if (near > 0 && near <= far && near <= hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near, normal = normal };
			}
			return hitInfo.collider != null;
		}
	}

	public class LineRenderer : Component {
		public Color startColor, endColor;
		public Vector3[] positions = new Vector3[0];
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component {
		public Mesh mesh = new();
	}

	public struct GradientColorKey {
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	[Serializable]
	public class Gradient {
		public GradientColorKey[] colorKeys = new GradientColorKey[0];
		public Color Evaluate(float time) {
			if (colorKeys.Length == 0) return Color.white;
			GradientColorKey a = colorKeys[0];
			foreach (GradientColorKey b in colorKeys) {
				if (time <= b.time) return b.time > a.time ? Color.Lerp(a.color, b.color, (time - a.time) / (b.time - a.time)) : b.color;
				a = b;
			}
			return a.color;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) => Debug.Log("sound " + clip.name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("sound " + clip.name + " at " + position);
	}

	public struct AnimatorStateInfo {
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) => name == state || name == "Base Layer." + state;
	}

	// Every state's clip lasts one second.
	public class Animator : Behaviour {
		string state = "";
		double since;
		Dictionary<string, float> floats = new();
		Dictionary<string, bool> bools = new();
		public void Play(string stateName) { state = stateName; since = Host.now; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state, normalizedTime = (float)(Host.now - since) }; }
		/// <summary>
		/// Any parameter name is stored here; Unity's Animator only has the parameters its
		/// controller defines and warns about others.
		/// </summary>
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public UnityEvent onClick = new();
	}
}

namespace UnityEngine.AI {
	public struct NavMeshHit {
		public Vector3 position;
	}

	// No baked mesh: every point is on it.
	public static class NavMesh {
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) {
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}

	public class NavMeshAgent : Behaviour {
		public bool isStopped;
		public void Stop() => isStopped = true;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		public static UnityAction<Scene, LoadSceneMode> sceneLoaded;
		/// <summary>
		/// Loads at once here and takes a build action that makes the new scene's objects; Unity
		/// completes a LoadScene on the next frame.
		/// </summary>
		public static void LoadScene(string sceneName, Action build = null) {
			Host.objects.FindAll(o => !Host.kept.Contains(o)).ForEach(o => { o.SendMessage("OnDestroy", null); Host.objects.Remove(o); });
			build?.Invoke();
			sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
		}
	}
}
