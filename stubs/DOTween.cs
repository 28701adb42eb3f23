// A small working replacement for the DG.Tweening tween library (not the library itself), written from its callers in src/: tweens really move values over the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG { }

namespace DG.Tweening
{
	public enum Ease { Linear, OutExpo }

	public delegate void TweenCallback();

	public static class DOTween
	{
		// Tweens and sequences that play by themselves, that is outside a sequence.
		static readonly List<Tween> running = new List<Tween>();

		public static Sequence Sequence() { return Play(new Sequence()); }

		public static void PauseAll() { foreach (Tween t in running) t.paused = true; }

		internal static T Play<T>(T t) where T : Tween { running.Add(t); return t; }

		internal static void Own(Tween t) { t.owned = true; running.Remove(t); }

		// The engine's frame step calls this once a frame, after coroutines and before the frame's Destroys.
		// A tween made during a frame is advanced in that frame's step already.
		internal static void Tick(float dt)
		{
			foreach (Tween t in running.ToArray()) {
				if (t.owned || t.paused) continue;
				if (t.Step(dt)) running.Remove(t);
			}
		}

		// The engine's world reset calls this.
		internal static void Clear() { running.Clear(); }
	}

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal Ease? ease;
		internal bool paused, owned, killed;

		// Shapes the part k (0..1) of the duration; OutQuad, the library's default, when no ease is set.
		internal float Shape(float k)
		{
			if (ease == Ease.Linear) return k;
			if (ease == Ease.OutExpo) return k >= 1 ? 1 : 1 - MathF.Pow(2, -10 * k);
			return k * (2 - k);
		}

		// The part of the duration reached at time t; a hair short of the end counts as the end.
		internal float Fraction(float t) { return duration > 0 && t < duration - 1e-4f ? Math.Max(t, 0) / duration : 1; }

		internal bool Step(float dt) { elapsed += dt; return Goto(elapsed) || killed; }

		// Brings the tween to time t after its start; true once it has ended or stopped.
		internal abstract bool Goto(float t);
	}

	public class Tweener : Tween
	{
		readonly UnityEngine.Object target;
		readonly Func<Vector3> get;
		readonly Action<Vector3> set;
		readonly Vector3[] path;
		readonly bool snap;
		Vector3[] points;

		internal Tweener(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3[] path, bool snap = false)
		{
			this.target = target; this.duration = duration; this.get = get; this.set = set; this.path = path; this.snap = snap;
			DOTween.Play(this);
		}

		public Tweener SetEase(Ease e) { ease = e; return this; }

		// Goes from the given value to the one the target has now; the target takes the given value at once.
		public Tweener From()
		{
			points = new[] { path[0], get() };
			set(path[0]);
			return this;
		}

		internal override bool Goto(float t)
		{
			if (target == null) { killed = true; return true; }
			if (points == null) {
				points = new Vector3[path.Length + 1];
				points[0] = get();
				path.CopyTo(points, 1);
			}
			// Each leg between two points takes an equal share of the time.
			float k = Fraction(t), s = Shape(k) * (points.Length - 1);
			int i = Math.Min((int)s, points.Length - 2);
			Vector3 v = k >= 1 ? points[points.Length - 1] : points[i] + (points[i + 1] - points[i]) * (s - i);
			if (snap) v = new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z));
			set(v);
			return k >= 1;
		}
	}

	public class Sequence : Tween
	{
		class Part { public float at; public Tween tween; public TweenCallback call; public bool done; }
		readonly List<Part> parts = new List<Part>();
		float lastAt;

		// A sequence's own ease is Linear unless set; it shapes the time of the whole sequence.
		internal Sequence() { ease = Ease.Linear; }

		public Sequence SetEase(Ease e) { ease = e; return this; }

		public Sequence Append(Tween t) { lastAt = duration; return Join(t); }

		// Plays alongside the part appended last.
		public Sequence Join(Tween t)
		{
			DOTween.Own(t);
			parts.Add(new Part { at = lastAt, tween = t });
			duration = Math.Max(duration, lastAt + t.duration);
			return this;
		}

		public Sequence AppendInterval(float interval) { duration += interval; return this; }

		public Sequence AppendCallback(TweenCallback callback) { parts.Add(new Part { at = duration, call = callback }); return this; }

		internal override bool Goto(float t)
		{
			float k = Fraction(t), pos = duration * Shape(k);
			for (int i = 0; i < parts.Count; i++) {
				Part p = parts[i];
				if (p.done || p.at > pos + 1e-4f) continue;
				if (p.call != null) { p.done = true; p.call(); continue; }
				p.done = p.tween.Goto(pos - p.at);
				// A part whose target is gone stops the whole sequence.
				if (p.tween.killed) { killed = true; return true; }
			}
			return k >= 1;
		}
	}

	public static class ShortcutExtensions
	{
		static Vector3[] One(float x) { return new[] { new Vector3(x, 0, 0) }; }

		public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false) { return new Tweener(t, duration, () => t.position, v => t.position = v, new[] { end }, snapping); }
		public static Tweener DOMoveX(this Transform t, float x, float duration) { return new Tweener(t, duration, () => new Vector3(t.position.x, 0, 0), v => t.position = new Vector3(v.x, t.position.y, t.position.z), One(x)); }
		public static Tweener DOMoveY(this Transform t, float y, float duration) { return new Tweener(t, duration, () => new Vector3(t.position.y, 0, 0), v => t.position = new Vector3(t.position.x, v.x, t.position.z), One(y)); }
		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) { return new Tweener(t, duration, () => t.localPosition, v => t.localPosition = v, new[] { end }); }
		public static Tweener DOLocalMoveX(this Transform t, float x, float duration) { return new Tweener(t, duration, () => new Vector3(t.localPosition.x, 0, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), One(x)); }
		public static Tweener DOLocalMoveY(this Transform t, float y, float duration, bool snapping = false) { return new Tweener(t, duration, () => new Vector3(t.localPosition.y, 0, 0), v => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z), One(y), snapping); }
		public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration) { return new Tweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, new[] { end }); }
		public static Tweener DOScale(this Transform t, Vector3 end, float duration) { return new Tweener(t, duration, () => t.localScale, v => t.localScale = v, new[] { end }); }

		// Moves through the waypoints in order, in straight legs.
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration) { return new Tweener(t, duration, () => t.position, v => t.position = v, path); }

		public static Tweener DOFade(this Text g, float alpha, float duration) { return Fade(g, alpha, duration); }
		public static Tweener DOFade(this Image g, float alpha, float duration) { return Fade(g, alpha, duration); }

		static Tweener Fade(Graphic g, float alpha, float duration)
		{
			return new Tweener(g, duration, () => new Vector3(g.color.a, 0, 0), v => { Color c = g.color; c.a = v.x; g.color = c; }, One(alpha));
		}
	}
}
