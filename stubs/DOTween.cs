// Stand-in for DOTween: linear tweens, stepped by FrameLoop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, InCubic }
	public enum RotateMode { WorldAxisAdd }

	public class Tween {
		internal object target;
		internal float delay, duration, time;
		internal Action<float> apply;
		/// <summary>
		/// The ease is ignored, so every tween runs linearly, unlike DOTween.
		/// </summary>
		public Tween SetEase(Ease ease) => this;
		public Tween SetDelay(float seconds) { delay = seconds; return this; }
	}

	public static class DOTween {
		internal static List<Tween> tweens = new();
		public static void Kill(object target) => tweens.RemoveAll(t => t.target == target);

		internal static void Step(float deltaTime) {
			foreach (Tween t in tweens.ToArray()) {
				if (t.delay > 0) { t.delay -= deltaTime; continue; }
				t.time += deltaTime;
				float progress = Math.Min(1, t.time / t.duration);
				t.apply(progress);
				if (progress >= 1) tweens.Remove(t);
			}
		}

		// From start to end, plus a punch that swells and comes back.
		static Tween To(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, Vector3 punch = default) {
			Vector3? start = null;
			Tween t = new Tween { target = target, duration = duration };
			t.apply = p => {
				Vector3 from = start ??= get();
				set(from * (1 - p) + end(from) * p + punch * (float)Math.Sin(Math.PI * p));
			};
			DOTween.tweens.Add(t);
			return t;
		}
		static Tween Move(Transform t, float duration, Func<Vector3, Vector3> end) => To(t, duration, () => t.position, v => t.position = v, end);

		public static Tween DOMove(this Transform t, Vector3 end, float duration) => Move(t, duration, from => end);
		public static Tween DOMoveX(this Transform t, float x, float duration) => Move(t, duration, from => new Vector3(x, from.y, from.z));
		public static Tween DOMoveY(this Transform t, float y, float duration) => Move(t, duration, from => new Vector3(from.x, y, from.z));
		public static Tween DOAnchorPosY(this RectTransform t, float y, float duration) => To(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, from => new Vector3(from.x, y, 0));
		public static Tween DOScale(this Transform t, Vector3 end, float duration) => To(t, duration, () => t.localScale, v => t.localScale = v, from => end);
		/// <summary>
		/// The mode is ignored and the angles go to end; DOTween's WorldAxisAdd adds them instead.
		/// </summary>
		public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode) => To(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, from => end);
		/// <summary>
		/// Vibrato and elasticity are ignored, giving a single sine swell where DOTween oscillates.
		/// </summary>
		public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity) => To(t, duration, () => t.localScale, v => t.localScale = v, from => from, punch);
		public static void DOKill(this Transform t) => DOTween.Kill(t);
	}
}
