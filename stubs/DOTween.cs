// Stand-in for the DOTween plug-in (DG.Tweening): a small working tween engine. The engine loop
// advances every tween each frame; values interpolate from what they are when the tween starts to
// its end; shakes return to where they started. Own code, written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Unset, Linear, InOutSine, InQuint, OutQuint, OutQuad, OutExpo }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public class Tween
	{
		internal UnityEngine.Object target;
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal int loops = 1;
		internal bool unscaled, killed, inSequence;
		internal Func<Action<float>> setup;
		Action<float> apply;

		internal virtual float FullDuration => delay + (loops < 0 ? float.PositiveInfinity : duration * loops);

		/// <summary>Puts the tween at the given time since it began; false once it is over.</summary>
		internal virtual bool Goto (float time)
		{
			elapsed = time;
			if (killed || (!ReferenceEquals (target, null) && !target)) { killed = true; return false; }
			float local = time - delay;
			if (local < 0) return true;
			if (apply == null) apply = setup ();
			if (time >= FullDuration) { apply (1f); return false; }
			float t = duration <= 0 ? 1f : (local % duration) / duration;
			apply (Eased (t));
			return true;
		}

		internal void Rewind () { elapsed = 0; if (apply != null) apply (0f); }

		float Eased (float t)
		{
			switch (ease) {
			case Ease.Linear: return t;
			case Ease.InOutSine: return -(Mathf.Cos (Mathf.PI * t) - 1) / 2;
			case Ease.InQuint: return t * t * t * t * t;
			case Ease.OutQuint: return 1 - (float)Math.Pow (1 - t, 5);
			case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow (2, -10 * t);
			default: return 1 - (1 - t) * (1 - t);
			}
		}
	}

	public class Tweener : Tween { }

	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> items = new List<(float, Tween)> ();
		float lastStart;
		internal override float FullDuration => items.Count == 0 ? 0 : items.Max (i => i.at + i.tween.FullDuration);

		public Sequence Append (Tween t)
		{
			lastStart = Math.Max (FullDuration, elapsed);
			return Add (t, lastStart);
		}
		public Sequence Join (Tween t) => Add (t, lastStart);

		Sequence Add (Tween t, float at)
		{
			t.inSequence = true;
			DOTween.active.Remove (t);
			items.Add ((at, t));
			if (!DOTween.active.Contains (this)) DOTween.active.Add (this);
			return this;
		}

		internal override bool Goto (float time)
		{
			elapsed = time;
			foreach (var (at, tween) in items.ToList ())
				if (time >= at) tween.Goto (time - at);
			return time < FullDuration;
		}
	}

	public static class DOTween
	{
		public static float timeScale = 1f;
		internal static List<Tween> active = new List<Tween> ();
		/// <summary>
		/// The seed is fixed, so shakes follow the same offsets on every run, while DOTween draws
		/// fresh random ones.
		/// </summary>
		static readonly System.Random shakeRandom = new System.Random (7);

		public static Sequence Sequence () => new Sequence ();

		internal static void Step ()
		{
			foreach (Tween t in active.ToList ()) {
				float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime * timeScale;
				if (!t.Goto (t.elapsed + dt)) { active.Remove (t); if (!(t is Sequence)) t.killed = true; }
			}
		}
		internal static void Clear () { foreach (Tween t in active) t.killed = true; active.Clear (); timeScale = 1f; }

		internal static T Add<T> (T t, UnityEngine.Object target, float duration, Func<Action<float>> setup) where T : Tween
		{
			t.target = target;
			t.duration = duration;
			t.setup = setup;
			active.Add (t);
			return t;
		}

		/// <summary>An offset that shakes vibrato times over the tween and fades to nothing at its end.</summary>
		internal static Func<float, Vector3> Shake (float strength, int vibrato)
		{
			var offsets = Enumerable.Range (0, Math.Max (1, vibrato) + 1).Select (_ => new Vector3 (
				(float)shakeRandom.NextDouble () * 2 - 1, (float)shakeRandom.NextDouble () * 2 - 1, (float)shakeRandom.NextDouble () * 2 - 1).normalized * strength).ToArray ();
			return t => t >= 1 ? Vector3.zero : offsets [(int)(t * vibrato)] * (1 - t);
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// In this stub, snapping is ignored here and in the next three move tweens, while DOTween
		/// rounds the values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOMove (this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			DOTween.Add (new Tweener (), t, duration, () => { Vector3 s = t.position; return e => t.position = Vector3.LerpUnclamped (s, endValue, e); });
		public static Tweener DOLocalMove (this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			DOTween.Add (new Tweener (), t, duration, () => { Vector3 s = t.localPosition; return e => t.localPosition = Vector3.LerpUnclamped (s, endValue, e); });
		public static Tweener DOLocalMoveX (this Transform t, float endValue, float duration, bool snapping = false) =>
			DOTween.Add (new Tweener (), t, duration, () => { float s = t.localPosition.x; return e => t.localPosition = new Vector3 (s + (endValue - s) * e, t.localPosition.y, t.localPosition.z); });
		public static Tweener DOMoveY (this Transform t, float endValue, float duration, bool snapping = false) =>
			DOTween.Add (new Tweener (), t, duration, () => { float s = t.position.y; return e => t.position = new Vector3 (t.position.x, s + (endValue - s) * e, t.position.z); });

		/// <summary>
		/// Only LocalAxisAdd is handled separately, here and in DORotate, so FastBeyond360 and
		/// WorldAxisAdd act as Fast. In DOTween, FastBeyond360 can turn past 360° and WorldAxisAdd
		/// adds the rotation about world axes.
		/// </summary>
		public static Tweener DOLocalRotate (this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			DOTween.Add (new Tweener (), t, duration, () => {
				Quaternion s = t.localRotation;
				if (mode == RotateMode.LocalAxisAdd) return e => t.localRotation = s * Quaternion.Euler (endValue * e);
				return e => t.localRotation = Quaternion.SlerpUnclamped (s, Quaternion.Euler (endValue), e);
			});
		public static Tweener DORotate (this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			DOTween.Add (new Tweener (), t, duration, () => {
				Quaternion s = t.rotation;
				if (mode == RotateMode.LocalAxisAdd) return e => t.rotation = s * Quaternion.Euler (endValue * e);
				return e => t.rotation = Quaternion.SlerpUnclamped (s, Quaternion.Euler (endValue), e);
			});

		/// <summary>
		/// randomness and snapping are ignored: each offset points in any random direction at full
		/// strength and fades linearly. DOTween uses randomness to limit how far the shake's
		/// direction varies.
		/// </summary>
		public static Tweener DOShakePosition (this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false) =>
			DOTween.Add (new Tweener { ease = Ease.Linear }, t, duration, () => {
				Vector3 s = t.localPosition;
				var shake = DOTween.Shake (strength, vibrato);
				return e => t.localPosition = s + shake (e);
			});
		public static Tweener DOShakePosition (this Camera c, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f) =>
			c.transform.DOShakePosition (duration, strength, vibrato, randomness);
		public static Tweener DOShakeScale (this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f) =>
			DOTween.Add (new Tweener { ease = Ease.Linear }, t, duration, () => {
				Vector3 s = t.localScale;
				var shake = DOTween.Shake (strength, vibrato);
				return e => t.localScale = s + shake (e);
			});

		public static Tweener DOFade (this SpriteRenderer r, float endValue, float duration) =>
			DOTween.Add (new Tweener (), r, duration, () => {
				float s = r.color.a;
				return e => r.color = new Color (r.color.r, r.color.g, r.color.b, s + (endValue - s) * e);
			});
		public static Tweener DOColor (this Material m, Color endValue, float duration) =>
			DOTween.Add (new Tweener (), m, duration, () => { Color s = m.color; return e => m.color = Color.LerpUnclamped (s, endValue, e); });
		/// <summary>Kills the material's tweens where they stand.</summary>
		public static int DOKill (this Material m)
		{
			var mine = DOTween.active.Where (t => ReferenceEquals (t.target, m)).ToList ();
			foreach (Tween t in mine) { t.killed = true; DOTween.active.Remove (t); }
			return mine.Count;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T> (this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T> (this T t, float delay) where T : Tween { t.delay = delay; return t; }
		/// <summary>true: the tween runs on unscaled time, so it plays while the game is paused.</summary>
		public static T SetUpdate<T> (this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T SetLoops<T> (this T t, int loops) where T : Tween { t.loops = loops; return t; }
	}

	public static class TweenExtensions
	{
		public static bool IsActive (this Tween t) => t != null && !t.killed;
		public static void Restart (this Tween t, bool includeDelay = true)
		{
			if (t == null || t.killed) return;
			t.Rewind ();
			if (!includeDelay) t.elapsed = t.delay;
			if (!t.inSequence && !DOTween.active.Contains (t)) DOTween.active.Add (t);
		}
	}
}
