// Small working replacement for DOTween (DG.Tweening): a Text colour tween that really changes
// Text.color each frame on scaled time, with From, an InOutSine ease and yoyo loops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InOutSine
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public class Tweener
	{
		internal Text target;

		internal Color from, to;

		internal float duration, elapsed;

		internal Ease ease;

		internal int loops = 1;

		internal LoopType loopType;

		/// <summary>
		/// Plays from the given colour to the text's own.
		/// </summary>
		public Tweener From()
		{
			(from, to) = (to, from);
			Apply(0f);
			return this;
		}

		public Tweener SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		/// <summary>
		/// -1 loops for ever.
		/// </summary>
		public Tweener SetLoops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		/// <summary>
		/// Moves the tween on; false once it has ended.
		/// </summary>
		internal bool Advance(float deltaTime)
		{
			elapsed += deltaTime;
			int loop = (int)(elapsed / duration);
			bool ended = loops >= 0 && loop >= loops;
			float t = ended ? 1f : elapsed / duration - loop;
			Apply(loopType == LoopType.Yoyo && (ended ? loops - 1 : loop) % 2 == 1 ? 1f - t : t);
			return !ended && !target.gameObject.destroyed;
		}

		void Apply(float t)
		{
			if (ease == Ease.InOutSine)
			{
				t = (float)(1 - Math.Cos(Math.PI * t)) / 2f;
			}
			target.color = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Update(float deltaTime) => tweens.RemoveAll(tween => !tween.Advance(deltaTime));
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOColor(this Text target, Color endValue, float duration)
		{
			var tween = new Tweener { target = target, from = target.color, to = endValue, duration = duration };
			DOTween.tweens.Add(tween);
			return tween;
		}
	}
}
