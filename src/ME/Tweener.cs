using System;
using System.Collections.Generic;
using UnityEngine;

namespace ME
{
	/// <summary>
	/// Runs float tweens in unscaled time, so they also play while the game is paused.
	/// </summary>
	public class Tweener : MonoBehaviour
	{
		public abstract class TweenBase
		{
			internal object tagObject;

			internal abstract bool Advance(float deltaTime);
			internal abstract void Complete();
			internal abstract void Cancel();
		}

		public class Tween<T> : TweenBase
		{
			readonly T target;
			readonly float time;
			readonly float from;
			readonly float to;
			float elapsed;
			Ease easeType = Ease.Linear;
			Action<T, float> updateCallback;
			Action<T> completeCallback;
			Action<T> cancelCallback;

			public Tween(T target, float time, float from, float to)
			{
				this.target = target;
				this.time = time;
				this.from = from;
				this.to = to;
			}

			public Tween<T> ease(Ease ease) { this.easeType = ease; return this; }
			public Tween<T> onUpdate(Action<T, float> callback) { this.updateCallback = callback; return this; }
			public Tween<T> onComplete(Action<T> callback) { this.completeCallback = callback; return this; }
			public Tween<T> onCancel(Action<T> callback) { this.cancelCallback = callback; return this; }
			public Tween<T> tag(object tag) { this.tagObject = tag; return this; }

			/// <summary>
			/// Moves on by deltaTime and reports the eased value; true once the end is reached.
			/// </summary>
			internal override bool Advance(float deltaTime)
			{
				this.elapsed += deltaTime;
				var t = this.time > 0f ? Mathf.Clamp01(this.elapsed / this.time) : 1f;
				if (this.easeType == Ease.OutExpo) t = t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
				if (this.updateCallback != null) this.updateCallback(this.target, Mathf.Lerp(this.from, this.to, t));
				return t >= 1f;
			}

			internal override void Complete() { if (this.completeCallback != null) this.completeCallback(this.target); }
			internal override void Cancel() { if (this.cancelCallback != null) this.cancelCallback(this.target); }
		}

		readonly List<TweenBase> tweens = new List<TweenBase>();

		public Tween<T> addTween<T>(T target, float time, float from, float to)
		{
			var tween = new Tween<T>(target, time, from, to);
			this.tweens.Add(tween);
			return tween;
		}

		/// <summary>
		/// Stops every tween with this tag and calls its onCancel.
		/// </summary>
		public void removeTweens(object tag)
		{
			foreach (var tween in this.tweens.ToArray())
			{
				if (!object.Equals(tween.tagObject, tag)) continue;
				this.tweens.Remove(tween);
				tween.Cancel();
			}
		}

		void Update()
		{
			foreach (var tween in this.tweens.ToArray())
			{
				// A callback earlier in this loop may have removed it.
				if (!this.tweens.Contains(tween)) continue;
				if (!tween.Advance(Time.unscaledDeltaTime)) continue;
				this.tweens.Remove(tween);
				tween.Complete();
			}
		}
	}
}
