// Replacement for SA.Common.Pattern.Singleton<T>: Instance is the scene's T, or a new object with a
// T that outlives scene loads.
using UnityEngine;

namespace SA.Common.Pattern {
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new() {
		public static T Instance {
			get {
				T found = FindObjectOfType<T>();
				if (found == null) {
					found = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(found);
				}
				return found;
			}
		}
	}
}
