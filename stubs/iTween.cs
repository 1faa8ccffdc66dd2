// Replacement for the iTween plug-in, written from the game's calls (not the plug-in's code): a
// behaviour on the target tweens its position, scale or Euler angles over game time. Every ease
// runs linear; keys are case-insensitive and unknown keys are ignored.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutElastic, easeOutBounce }
	public enum LoopType { none, pingPong }

	string kind;
	Vector3 from, to;
	float start, time;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", args, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args, false); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args, false); }

	public static void Stop(GameObject target) { Stop(target, null); }

	// A new tween replaces one of the same kind on the target.
	static void Stop(GameObject target, string kind)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween && (kind == null || ((iTween)c).kind == kind)) Host.DestroyNow(c);
	}

	static void Launch(GameObject target, string kind, Hashtable args, bool from)
	{
		Stop(target, kind);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		Vector3 now = Get(target.transform, kind);
		// Only the "position" key gives a whole goal here, for every kind, with x, y and z
		// overriding single axes; the iTween plug-in takes "scale" for ScaleTo and "rotation" for
		// RotateTo, and its ShakePosition reads "amount", which is ignored here.
		Vector3 goal = kind == "shake" ? Vector3.zero : args.Contains("position") ? (Vector3)args["position"] : now;
		if (args.Contains("x")) goal.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) goal.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) goal.z = Convert.ToSingle(args["z"]);
		tween.from = from ? goal : now;
		tween.to = from ? now : goal;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"])
			: args.Contains("speed") ? Vector3.Distance(tween.from, tween.to) / Convert.ToSingle(args["speed"]) : 1;
		tween.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.start = Time.time;
		if (kind != "shake") Set(target.transform, kind, tween.from);
		if (tween.time <= 0) tween.Update();
	}

	static Vector3 Get(Transform t, string kind)
	{
		return kind == "scale" ? t.localScale : kind == "rotate" ? t.eulerAngles : t.position;
	}

	static void Set(Transform t, string kind, Vector3 value)
	{
		if (kind == "scale") t.localScale = value;
		else if (kind == "rotate") t.eulerAngles = value;
		else t.position = value;
	}

	void Update()
	{
		float done = time <= 0 ? 1 : Math.Min(1, (Time.time - start) / time);
		if (kind == "shake")
			transform.position = done >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z));
		else
			Set(transform, kind, Vector3.Lerp(from, to, done));
		if (done < 1) return;
		if (loop == LoopType.none) Host.DestroyNow(this);
		else
		{
			Vector3 end = to;
			to = from;
			from = end;
			start += time;
		}
	}
}
