// Stand-in for the HOTween library: a small working replacement. HOTween.To moves each Vector3
// property named in the TweenParms linearly to its end value on the frame loop, then calls the
// OnComplete callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum CallbackType {
		OnComplete
	}

	public class TweenParms {
		internal readonly Dictionary<string, Vector3> ends = new Dictionary<string, Vector3>();

		public TweenParms Prop(string propertyName, object endValue) {
			// Only Vector3 end values work in this stub and any other type throws on the cast,
			// unlike HOTween, which also tweens floats, colours and other types.
			ends[propertyName] = (Vector3)endValue;
			return this;
		}
	}

	public static class HOTween {
		public static Tweener To(object target, float duration, TweenParms parms) {
			Tweener tweener = new GameObject("HOTween").AddComponent<Tweener>();
			tweener.duration = duration;
			foreach (KeyValuePair<string, Vector3> end in parms.ends) {
				PropertyInfo property = target.GetType().GetProperty(end.Key);
				tweener.properties.Add((property, target, (Vector3)property.GetValue(target), end.Value));
			}
			return tweener;
		}
	}

	public class Tweener : MonoBehaviour {
		internal readonly List<(PropertyInfo property, object target, Vector3 from, Vector3 to)> properties = new List<(PropertyInfo, object, Vector3, Vector3)>();
		internal float duration;
		float elapsed;
		Action onComplete;

		public Tweener ApplyCallback(CallbackType callbackType, Action callback) {
			onComplete = callback;
			return this;
		}

		void Update() {
			elapsed += Time.deltaTime;
			float done = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
			foreach (var p in properties) {
				p.property.SetValue(p.target, p.from + (p.to - p.from) * done);
			}
			if (done >= 1) {
				Destroy(gameObject);
				onComplete?.Invoke();
			}
		}
	}
}
