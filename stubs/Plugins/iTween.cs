// A small working replacement for the iTween plug-in, written from its callers: MoveTo, MoveBy and
// ValueTo tweens that run over frames as components of the tweened object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCubic, easeOutQuad, easeInQuad }

	Hashtable args;
	string kind;
	float time, delay, elapsed;
	EaseType ease;
	bool isLocal, begun, stopped;
	object from, to;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		// An odd count of arguments silently drops the last key here, while iTween's Hash logs an
		// error and returns null.
		for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	/// <summary>Stops every tween.</summary>
	public static void Stop()
	{
		foreach (iTween t in FindObjectsOfType(typeof(iTween))) t.Halt();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in FindObjectsOfType(typeof(iTween)))
		{
			if (t.gameObject == target) t.Halt();
		}
	}

	static void Launch(GameObject target, string kind, Hashtable given)
	{
		Hashtable args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in given) args[e.Key] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.kind = kind;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		object easing = args["easetype"];
		// With no easetype this stub eases out cubic, unlike iTween, whose default is easeOutExpo;
		// only four ease names exist here, so any other name given as a string throws in
		// Enum.Parse.
		t.ease = easing == null ? EaseType.easeOutCubic : easing as EaseType? ?? (EaseType)Enum.Parse(typeof(EaseType), (string)easing);
	}

	void Halt()
	{
		stopped = true;
		Destroy(this);
	}

	Vector3 Position
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			// A newer tween of the same kind replaces one running on the same object.
			foreach (iTween t in FindObjectsOfType(typeof(iTween)))
			{
				if (t.gameObject == gameObject && t.begun && t.kind == kind && !t.stopped) t.Halt();
			}
			begun = true;
			from = kind == "value" ? args["from"] : Position;
			to = kind == "move" ? args["position"] : kind == "moveby" ? Position + (Vector3)args["amount"] : args["to"];
		}
		float share = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		object value = Between(Eased(share));
		if (kind == "value") Send("onupdate", value);
		else Position = (Vector3)value;
		if (share < 1) return;
		Halt();
		Send("oncomplete", args["oncompleteparams"]);
	}

	float Eased(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case EaseType.easeInQuad: return t * t;
			default: return t;
		}
	}

	object Between(float t)
	{
		if (from is Color) return Color.Lerp((Color)from, (Color)to, t);
		if (from is Vector3) return Vector3.Lerp((Vector3)from, (Vector3)to, t);
		float a = Convert.ToSingle(from);
		return a + (Convert.ToSingle(to) - a) * t;
	}

	/// <summary>To the callback's target ("oncompletetarget", "onupdatetarget"), else the tweened object.</summary>
	void Send(string callback, object value)
	{
		string method = args[callback] as string;
		if (method == null) return;
		GameObject target = args[callback + "target"] as GameObject ?? gameObject;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
