// Stand-in for the iTween plug-in: MoveTo, FadeTo and PunchScale as the scripts call them, each tween
// a component on its target that the engine stand-in updates every frame.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutExpo }
	string property;
	Hashtable args;
	float elapsed, from = float.NaN;

	public static Hashtable Hash(params object[] pairs) {
		var hash = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
		return hash;
	}
	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args.ContainsKey("x") ? "x" : "y", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, "alpha", args); }
	// The stand-in's transforms have no scale, and a punch ends at the scale it started from.
	public static void PunchScale(GameObject target, Hashtable args) { }

	// A new tween of the same property on the same object takes over from the running one.
	static void Add(GameObject target, string property, Hashtable args) {
		foreach (var old in target.components.OfType<iTween>().Where(t => t.property == property).ToList()) old.Stop();
		var tween = target.AddComponent<iTween>();
		tween.property = property;
		tween.args = args;
	}
	float Arg(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
	void Stop() { enabled = false; gameObject.components.Remove(this); }

	void Update() {
		elapsed += Time.deltaTime;
		float t = elapsed - Arg("delay", 0);
		if (t < 0) return;
		if (float.IsNaN(from)) from = Value;
		t = Math.Min(1, t / Arg("time", 1));
		float eased = t < 1 && args["easeType"] is EaseType.easeOutExpo ? 1 - MathF.Pow(2, -10 * t) : t;
		Value = from + (Arg(property, 0) - from) * eased;
		if (t >= 1) Stop();
	}
	float Value {
		get { return property == "alpha" ? GetComponent<GUITexture>().color.a : property == "x" ? transform.position.x : transform.position.y; }
		set {
			if (property == "alpha") { GetComponent<GUITexture>().color.a = value; return; }
			var p = transform.position;
			if (property == "x") p.x = value; else p.y = value;
			transform.position = p;
		}
	}
}
