// Stands in for the NGUI widget library: EventDelegate, one callback in a widget's event list
// (a toggle's or popup list's onChange, a button's onClick, a tween's onFinished). As in NGUI it
// keeps its target component and method name, which Unity serializes: a prefab's delegate
// (`onChange=Method`) is copied by Instantiate with its target moved to the copy's component.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public void Execute()
	{
		if (mCallback == null && mTarget != null)
		{
			mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, FindMethod(mTarget.GetType(), mMethodName));
		}
		if (mCallback != null) mCallback();
	}

	/// <summary>
	/// The method without parameters of that name on the class or a base class, public or not.
	/// </summary>
	internal static MethodInfo FindMethod(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null && m.ReturnType == typeof(void)) return m;
		}
		return null;
	}

	/// <summary>
	/// Adds the callback unless the list already holds it.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
		{
			if (del.mCallback == callback) return del;
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}
