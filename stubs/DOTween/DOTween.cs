// Stands in for DOTween (DG.Tweening): tweens and sequences that run over the frames of Engine.Tick
// (a sequence appends, waits, calls back and loops; Kill by id stops it).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T value);

	public enum Ease
	{
		Linear,
		InOutSine,
		OutQuad,
		OutBack
	}

	public abstract class Tween
	{
		internal object id;
		internal float duration;
		internal int loops = 1;
		internal bool killed;
		internal bool playing = true;
		float position;
		int loopsDone;

		internal float TotalDuration
		{
			get { return duration * Math.Max(loops, 1); }
		}

		/// <summary>Shows the tween as it is at the given time within one loop.</summary>
		internal abstract void Render(float from, float to);

		/// <summary>Advances a tween that runs on its own; false once it is complete.</summary>
		internal bool Advance(float deltaTime)
		{
			var left = deltaTime;
			while (!killed)
			{
				var step = Math.Min(left, duration - position);
				Render(position, position + step);
				position += step;
				left -= step;
				if (position < duration)
				{
					return true;
				}
				loopsDone++;
				if (loops >= 0 && loopsDone >= loops)
				{
					return false;
				}
				position = 0;
				if (left <= 0 || duration <= 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Shows a tween placed in a sequence at its own elapsed time (loops included).</summary>
		internal void RenderAt(float elapsed)
		{
			var t = Math.Min(elapsed, TotalDuration);
			var inLoop = duration <= 0 || t >= TotalDuration ? duration : t % duration;
			Render(inLoop, inLoop);
		}
	}

	public class Tweener : Tween
	{
		internal Ease ease = Ease.OutQuad;
		readonly Func<Action<float>> begin;
		Action<float> apply;

		internal Tweener(Func<Action<float>> begin, float duration)
		{
			this.begin = begin;
			this.duration = duration;
		}

		internal override void Render(float from, float to)
		{
			apply = apply ?? begin();
			var k = duration <= 0 ? 1 : Math.Min(to / duration, 1);
			apply(Evaluate(k));
		}

		float Evaluate(float k)
		{
			switch (ease)
			{
				case Ease.Linear:
					return k;
				case Ease.InOutSine:
					return (float)(1 - Math.Cos(Math.PI * k)) / 2;
				case Ease.OutBack:
					return 1 + 2.70158f * (float)Math.Pow(k - 1, 3) + 1.70158f * (float)Math.Pow(k - 1, 2);
				default:
					return k * (2 - k);
			}
		}
	}

	public sealed class Sequence : Tween
	{
		readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();

		internal void Add(Tween tween, TweenCallback callback, float length)
		{
			items.Add((duration, tween, callback));
			duration += length;
		}

		internal override void Render(float from, float to)
		{
			foreach (var (at, tween, callback) in items.ToArray())
			{
				if (killed)
				{
					return;
				}
				if (callback != null && at >= from && (at < to || (at == to && to >= duration)))
				{
					callback();
				}
				if (tween != null && to >= at && !tween.killed)
				{
					tween.RenderAt(to - at);
				}
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();

		internal static T Add<T>(T tween) where T : Tween
		{
			running.Add(tween);
			return tween;
		}

		internal static void Remove(Tween tween)
		{
			running.Remove(tween);
		}

		internal static void Step(float deltaTime)
		{
			foreach (var tween in running.ToArray())
			{
				if (tween.killed || (tween.playing && !tween.Advance(deltaTime)))
				{
					running.Remove(tween);
				}
			}
		}

		internal static void Clear()
		{
			running.Clear();
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(new Tweener(() =>
			{
				var start = getter();
				return k => setter(start + (endValue - start) * k);
			}, duration));
		}

		/// <summary>
		/// Matches only ids set with SetId, and DOScale sets no target in this stub, so passing a
		/// Transform kills nothing unless it was used as the id; DOTween matches a tween's target
		/// as well as its id.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			var found = running.FindAll(t => Equals(t.id, targetOrId));
			foreach (var tween in found)
			{
				tween.Kill();
			}
			return found.Count;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween
		{
			if (tween is Tweener tweener)
			{
				tweener.ease = ease;
			}
			return tween;
		}

		public static T SetId<T>(this T tween, object id) where T : Tween
		{
			tween.id = id;
			return tween;
		}

		public static T SetLoops<T>(this T tween, int loops) where T : Tween
		{
			tween.loops = loops;
			return tween;
		}

		public static Sequence Append(this Sequence sequence, Tween tween)
		{
			DOTween.Remove(tween);
			sequence.Add(tween, null, tween.TotalDuration);
			return sequence;
		}

		public static Sequence AppendInterval(this Sequence sequence, float interval)
		{
			sequence.Add(null, null, interval);
			return sequence;
		}

		public static Sequence AppendCallback(this Sequence sequence, TweenCallback callback)
		{
			sequence.Add(null, callback, 0);
			return sequence;
		}
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T tween) where T : Tween
		{
			tween.playing = true;
			return tween;
		}

		/// <summary>
		/// The complete flag is ignored in this stub, so the tween just stops where it is; in
		/// DOTween, complete first sends the tween to its end and fires its callbacks.
		/// </summary>
		public static void Kill(this Tween tween, bool complete = false)
		{
			tween.killed = true;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(new Tweener(() =>
			{
				var start = target.localScale;
				return k => target.localScale = start + (endValue - start) * k;
			}, duration));
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}
	}
}
