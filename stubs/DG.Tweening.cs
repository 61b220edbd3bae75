// Replacement for DOTween (DG.Tweening): the jump tween and DOKill, stepped by the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		/// <summary>
		/// Returns nothing here; DOTween's DOJump returns the Sequence it builds.
		/// </summary>
		public static void DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration) {
			Jump j = target.gameObject.AddComponent<Jump>();
			j.from = target.position;
			j.to = endValue;
			j.power = jumpPower;
			j.jumps = numJumps;
			j.duration = duration;
		}

		public static void DOKill(this Component target) {
			foreach (Jump j in target.GetComponentsInChildren<Jump>()) j.enabled = false;
		}
	}

	public class Jump : MonoBehaviour {
		public Vector3 from, to;
		public float power, duration, time;
		public int jumps;
		void Update() {
			time = Math.Min(time + Time.deltaTime, duration);
			float k = time / duration;
			transform.position = k < 1 ? from + (to - from) * k + Vector3.up * power * (float)Math.Abs(Math.Sin(k * Math.PI * jumps)) : to;
			if (k >= 1) enabled = false;
		}
	}
}
