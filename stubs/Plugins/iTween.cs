// Stand-in for the iTween library: a small working replacement. ScaleTo, RotateTo and MoveTo add
// a component that moves its object linearly on the frame loop, over the "time" given.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear
	}

	string property;
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Add(target, "scale", target.transform.localScale, args);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Add(target, "rotation", target.transform.rotation.eulerAngles, args);
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Add(target, "position", target.transform.position, args);
	}

	static void Add(GameObject target, string property, Vector3 from, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.property = property;
		tween.from = from;
		tween.to = (Vector3)args[property];
		tween.time = Convert.ToSingle(args["time"]);
	}

	void Update() {
		elapsed += Time.deltaTime;
		// Moves linearly and ignores any easetype, where iTween eases out exponentially by
		// default; a missing time reads as 0 and ends in one frame, not iTween's default second.
		float done = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		Vector3 value = from + (to - from) * done;
		if (property == "scale") {
			transform.localScale = value;
		} else if (property == "rotation") {
			transform.rotation = Quaternion.Euler(value);
		} else {
			transform.position = value;
		}
		if (done >= 1) {
			Destroy(this);
		}
	}
}
