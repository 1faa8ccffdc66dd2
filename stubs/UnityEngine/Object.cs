// Stands in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour and
// MonoBehaviour with the members the game's scripts call. Host.cs drives them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// Unlike Unity, whose Equals compares as == does, this is plain reference equality, so a
		/// destroyed object is not Equals to null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject can be cloned here; a component throws an InvalidCastException,
		/// whereas Unity clones the component's GameObject and returns the copy's component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)Host.Clone((GameObject)(Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = Host.Clone((GameObject)(Object)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return (T)(Object)clone;
		}

		// Takes effect at the end of the frame, children included.
		public static void Destroy(Object obj)
		{
			if (obj != null) Host.doomed.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			foreach (Type type in types) AddComponent(type);
			Host.roots.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Deactivating ends the coroutines of every behaviour below.
			if (!value) foreach (MonoBehaviour b in Host.Components<MonoBehaviour>(this, true)) b.StopAllCoroutines();
			activeSelf = value;
		}

		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) == null) AddComponent(need.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			if (!Send(methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method on each behaviour that has it.
		internal bool Send(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Host.Invoke((MonoBehaviour)c, methodName, value)) received = true;
			return received;
		}

		public static GameObject Find(string name) { return Find(go => go.name == name); }

		// The first active object of the scene, children included, that matches.
		internal static GameObject Find(Predicate<GameObject> match)
		{
			return Host.Objects(null, false).Find(match);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal virtual Component CloneFor(GameObject owner)
		{
			// A shallow copy: fields that point into the original's hierarchy still point there,
			// whereas Unity's Instantiate redirects them to the matching objects of the copy.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Host.coroutines.ToArray())
				if (c.owner == this) Host.Stop(c);
		}

		public static void print(object message) { Debug.Log(message); }

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
			b.started = false;
			return b;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double until;
		internal bool stopped;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
