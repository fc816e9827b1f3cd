// A stand-in for Unity (the host engine, not rebuilt here): the base of every engine object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The base engine object, whose == and bool test both treat a destroyed object as null.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : o == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Host.destroyQueue.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) Host.DestroyObject(go);
			else if (obj is Component c) Host.DestroyComponent(c);
			else obj.destroyed = true;
		}

		/// <summary>Instantiates a prefab (an asset from Resources) as a fresh live object named "X(Clone)".</summary>
		public static Object Instantiate(Object original)
		{
			GameObject prefab = original as GameObject;
			// Unity clones any object passed to Instantiate; here only a GameObject built by a
			// registered asset factory can be copied, and anything else logs an error and gives
			// null.
			if (prefab == null || prefab.factory == null)
			{
				Debug.LogError("Instantiate: not a prefab: " + original);
				return null;
			}
			Host.BeginBatch();
			GameObject copy = (GameObject)prefab.factory();
			copy.name = prefab.name + "(Clone)";
			Host.EndBatch();
			Host.Output("[new] " + copy.name);
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>Live objects of that type, as an array of that element type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.destroyed) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keepOnLoad = true;
		}
	}
}
