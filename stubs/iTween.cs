// Small working replacement for the iTween tween library, which no registry serves: MoveTo, RotateTo
// and ScaleTo with the keys that src/ passes. The value moves each frame over "time", eased linear or
// easeInOutSine; "looptype" pingPong goes back and forth for ever; at the end "oncomplete" is sent to
// "oncompletetarget". A new tween of the same kind on an object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutSine }
	public enum LoopType { none, pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// src/ moves "y" with "islocal" true, so the move is in local space.
	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 to = target.transform.localPosition;
		to.y = (float)args["y"];
		Launch(target, "move", target.transform.localPosition, to, args);
	}
	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, "rotate", target.transform.eulerAngles, (Vector3)args["rotation"], args);
	}
	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, "scale", target.transform.localScale, (Vector3)args["scale"], args);
	}

	static void Launch(GameObject target, string kind, Vector3 from, Vector3 to, Hashtable args) {
		target.components.RemoveAll(c => c is iTween && ((iTween)c).kind == kind);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = from;
		tween.to = to;
	}

	void Update() {
		float time = (float)args["time"];
		elapsed += Time.deltaTime;
		// A frame's float rounding doesn't hold the end back a frame.
		bool done = elapsed >= time - 1e-5f;
		float t = done ? 1 : elapsed / time;
		if (Equals(args["easetype"], EaseType.easeInOutSine)) t = (float)(1 - Math.Cos(Math.PI * t)) / 2;
		Vector3 v = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		if (kind == "move") transform.localPosition = v;
		else if (kind == "rotate") transform.eulerAngles = v;
		else transform.localScale = v;
		if (!done) return;
		if (Equals(args["looptype"], LoopType.pingPong)) {
			elapsed -= time;
			Vector3 back = from;
			from = to;
			to = back;
			return;
		}
		gameObject.components.Remove(this);
		if (args.Contains("oncomplete")) ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
	}
}
