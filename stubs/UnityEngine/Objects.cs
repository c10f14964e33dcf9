// Stand-in for the Unity engine, not Unity itself: the scene's objects, components and behaviours,
// written from how the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// A destroyed object compares equal to null, as Unity's objects do.
		public static bool operator == (Object a, Object b)
		{
			bool liveA = a, liveB = b;
			return (!liveA && !liveB) || ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Unity's Equals treats a destroyed object as equal to null; here Equals compares
		/// references only, so only == and != behave that way.
		/// </summary>
		public override bool Equals (object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode();
		}

		public override string ToString ()
		{
			return name;
		}

		public static void Destroy (Object obj)
		{
			if (obj)
				EngineHost.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keep = true;
		}

		// Copies a GameObject with its components and their field values into the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// A Component passed as the original fails this cast with an InvalidCastException in
			// this stub, whereas Unity clones the component's whole GameObject and returns the
			// copied component.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.active = source.active;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			var map = new Dictionary<object, object> { { source, copy }, { source.transform, copy.transform } };
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				// MemberwiseClone copies every field, private ones included. Lists and other
				// reference fields stay shared with the original unless they point at the source
				// object or its components, whereas Unity copies serialized fields through
				// serialization, so a List field gets its own copy.
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Behaviour b)
					b.awoken = b.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Component clone in copy.components.Where(c => !(c is Transform)))
				for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.FieldType.IsValueType && f.GetValue(clone) is object v && map.TryGetValue(v, out object mapped))
							f.SetValue(clone, mapped);
			if (!EngineHost.building && copy.active)
				EngineHost.Wake(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, keep;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value)
		{
			active = value;
			if (value && !EngineHost.building && EngineHost.objects.Contains(this))
				EngineHost.Wake(this);
		}

		public T GetComponent<T> ()
		{
			return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (active && !EngineHost.building && EngineHost.objects.Contains(this))
				EngineHost.Wake(this);
			return component;
		}

		public static GameObject Find (string name)
		{
			return EngineHost.Live().FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return EngineHost.Live().FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Debug.Log(message);
		}

		public void Invoke (string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, Time.time + time, 0f));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, Time.time + time, repeatRate));
		}

		public void CancelInvoke (string methodName)
		{
			EngineHost.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		// Objects here have no parents, so local and world rotation are the same.
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate (Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute (string header)
		{
			this.header = header;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
