// Small working replacement of the iTween plug-in: MoveBy, MoveTo and RotateBy really move or turn
// the object over their time after their delay (linear), Stop ends them, Count counts them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string type;
	Vector3 amount;
	Vector3 from;
	float time;
	float delay;
	float elapsed;
	bool begun;
	bool done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	/// <summary>
	/// Only time and delay are read from the table; easing, callbacks and the other keys that
	/// iTween honours have no effect here.
	/// </summary>
	static void Launch(GameObject target, string type, Vector3 amount, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.amount = amount;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Vector3 by = args.Contains("amount") ? (Vector3)args["amount"] : new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
		Launch(target, "MoveBy", by, args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "MoveTo", (Vector3)args["position"], args);
	}

	/// <summary>The amount is in whole turns on each axis.</summary>
	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, "RotateBy", amount, Hash("time", time));
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.done = true;
			Destroy(tween);
		}
	}

	public static int Count(GameObject target, string type)
	{
		int n = 0;
		foreach (iTween tween in target.GetComponents<iTween>())
			if (!tween.done && string.Equals(tween.type, type, StringComparison.OrdinalIgnoreCase)) n++;
		return n;
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = type == "RotateBy" ? transform.localEulerAngles : transform.position;
		}
		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		if (type == "MoveBy") transform.position = from + amount * t;
		else if (type == "MoveTo") transform.position = Vector3.Lerp(from, amount, t);
		else transform.localEulerAngles = from + amount * (360f * t);
		if (t >= 1f)
		{
			done = true;
			Destroy(this);
		}
	}
}
