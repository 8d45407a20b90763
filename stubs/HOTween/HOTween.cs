// Stand-in for HOTween: tweens named float and Color fields/properties by reflection, advanced each frame by scaled time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only Linear exists here and Ease ignores its argument, so every tween moves linearly, unlike
	/// HOTween, whose ease types change the curve.
	/// </summary>
	public enum EaseType { Linear }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal Action onUpdate, onComplete;

		/// <summary>Tweens the member with this name to endValue (a number or a Color).</summary>
		public TweenParms Prop(string name, object endValue)
		{
			props.Add(new KeyValuePair<string, object>(name, endValue));
			return this;
		}

		/// <summary>Linear is the only ease the game uses.</summary>
		public TweenParms Ease(EaseType easeType) { return this; }
		public TweenParms OnUpdate(Action callback) { onUpdate = callback; return this; }
		public TweenParms OnComplete(Action callback) { onComplete = callback; return this; }
	}

	public class Tweener
	{
		class Member
		{
			public FieldInfo fieldInfo;
			public PropertyInfo propertyInfo;
			public object from, to;

			public Type Type { get { return fieldInfo != null ? fieldInfo.FieldType : propertyInfo.PropertyType; } }
			public object Get(object target) { return fieldInfo != null ? fieldInfo.GetValue(target) : propertyInfo.GetValue(target); }
			public void Set(object target, object v) { if (fieldInfo != null) fieldInfo.SetValue(target, v); else propertyInfo.SetValue(target, v); }
		}

		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		readonly List<Member> members = new List<Member>();
		float elapsed;

		bool isKilled;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var p in parms.props)
			{
				var m = new Member { fieldInfo = target.GetType().GetField(p.Key, flags) };
				if (m.fieldInfo == null) m.propertyInfo = target.GetType().GetProperty(p.Key, flags);
				if (m.fieldInfo == null && m.propertyInfo == null)
					throw new ArgumentException("HOTween: no field or property '" + p.Key + "' on " + target.GetType().Name);
				m.from = m.Get(target);
				m.to = m.Type == typeof(Color) ? p.Value : Convert.ToSingle(p.Value);
				members.Add(m);
			}
		}

		/// <summary>Stops the tween where it is; OnComplete is not called.</summary>
		public void Kill()
		{
			isKilled = true;
		}

		/// <summary>Advances by dt; returns false once the tween is over.</summary>
		internal bool Advance(float dt)
		{
			if (isKilled) return false;
			var unityTarget = target as UnityEngine.Object;
			if (!ReferenceEquals(unityTarget, null) && unityTarget == null) { isKilled = true; return false; }
			elapsed += dt;
			float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			foreach (var m in members)
			{
				if (m.to is Color)
				{
					Color a = (Color)m.from, b = (Color)m.to;
					m.Set(target, new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
				}
				else
				{
					float a = (float)m.from, b = (float)m.to;
					m.Set(target, a + (b - a) * t);
				}
			}
			if (parms.onUpdate != null) parms.onUpdate();
			if (isKilled) return false;
			if (t < 1f) return true;
			isKilled = true;
			if (parms.onComplete != null) parms.onComplete();
			return false;
		}
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();

		static HOTween()
		{
			Engine.Frame += Update;
			Engine.Resetting += tweens.Clear;
		}

		/// <summary>Starts tweening target's members named in parms to their end values over duration seconds.</summary>
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var tweener = new Tweener(target, duration, parms);
			tweens.Add(tweener);
			return tweener;
		}

		static void Update()
		{
			float dt = Time.deltaTime;
			foreach (var tw in tweens.ToArray())
				if (!tw.Advance(dt)) tweens.Remove(tw);
		}
	}
}
