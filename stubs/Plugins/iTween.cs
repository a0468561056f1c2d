// Stand-in for the iTween plug-in: MoveTo, MoveBy, RotateBy and Stop with the keys the game uses.
// A tween is an iTween component on the moved object, advanced in its Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static List<iTween> s_Tweens = new List<iTween>();

	Hashtable m_Args;
	bool m_Rotate, m_By, m_Begun;
	Vector3 m_From, m_To;
	float m_Time, m_Delay, m_Elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false, false); }

	/// <summary>Moves by "x" units.</summary>
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false, true); }

	/// <summary>Turns by "x" full turns about x.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true, true); }

	/// <summary>Stops every tween in the scene.</summary>
	public static void Stop()
	{
		foreach (iTween tween in s_Tweens) Destroy(tween);
		s_Tweens.Clear();
	}

	/// <summary>A new tween replaces the object's running tween of the same kind.</summary>
	static void Launch(GameObject target, Hashtable args, bool rotate, bool by)
	{
		foreach (iTween old in s_Tweens.ToArray())
		{
			if (old.gameObject == target && old.m_Rotate == rotate)
			{
				Destroy(old);
				s_Tweens.Remove(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_Args = args;
		tween.m_Rotate = rotate;
		tween.m_By = by;
		tween.m_Time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.m_Delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
		s_Tweens.Add(tween);
	}

	void Update()
	{
		if (m_Delay > 0)
		{
			m_Delay -= Time.deltaTime;
			return;
		}
		if (!m_Begun)
		{
			m_Begun = true;
			m_From = m_Rotate ? transform.eulerAngles : transform.position;
			float x = m_Args.ContainsKey("x") ? Convert.ToSingle(m_Args["x"]) : 0;
			m_To = m_By ? m_From + new Vector3(m_Rotate ? x * 360 : x, 0, 0) : (Vector3)m_Args["position"];
		}
		m_Elapsed += Time.deltaTime;
		float t = m_Elapsed / m_Time;
		bool pingPong = (string)m_Args["loopType"] == "pingPong";
		if (pingPong)
		{
			float leg = MathF.Floor(t);
			t = leg % 2 == 0 ? t - leg : 1 - (t - leg);
		}
		t = MathF.Min(t, 1);
		Vector3 v = m_From + (m_To - m_From) * Ease((string)m_Args["easeType"], t);
		if (m_Rotate) transform.eulerAngles = v;
		else transform.position = v;
		if (t < 1 || pingPong) return;
		Destroy(this);
		s_Tweens.Remove(this);
		if (m_Args.ContainsKey("oncomplete"))
			(m_Args.ContainsKey("oncompletetarget") ? (GameObject)m_Args["oncompletetarget"] : gameObject).SendMessage((string)m_Args["oncomplete"]);
	}

	static float Ease(string type, float t)
	{
		if (type == "easeInOutExpo")
			return t == 0 || t == 1 ? t : t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, 10 - 20 * t)) / 2;
		if (type == "easeInOutBack")
		{
			const float s = 1.70158f * 1.525f;
			float u = 2 * t;
			return t < 0.5f ? u * u * ((s + 1) * u - s) / 2 : ((u - 2) * (u - 2) * ((s + 1) * (u - 2) + s) + 2) / 2;
		}
		return t == 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
	}
}
