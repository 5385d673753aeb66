// Stand-in for the Unity engine (UnityEngine), not the engine itself: the scene's objects,
// components, coroutines and the frame loop, with only the members the game and its start call.
// It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool bDestroyed;
		string sName;

		public virtual string name { get { return sName; } set { sName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.bDestroyed; }

		// Unity's null rule: a destroyed object compares equal to null and tests false.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Clones a prefab (or scene object) with its components' field values into the scene at the
		/// position; its components wake up there. A Transform gives back the clone's Transform.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			clone.SetActive(false);
			foreach (Component component in source.components)
			{
				if (component is Transform) continue;
				Component copy = component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.SetActive(true);
			return original is Transform ? clone.transform : original is Component ? clone.GetComponent(original.GetType()) : clone;
		}

		public static void Destroy(Object o)
		{
			if (IsNull(o)) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Component component in go.components) component.bDestroyed = true;
				PlayerLoop.objects.Remove(go);
			}
			o.bDestroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool bActive = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf { get { return bActive; } }

		/// <summary>
		/// An inactive object is a template or not yet loaded: Find doesn't see it and its components
		/// get no messages. Activating it wakes them (Awake) in order.
		/// </summary>
		public void SetActive(bool value)
		{
			bool bWake = value && !bActive;
			bActive = value;
			if (bWake)
				foreach (Component component in components.ToArray()) PlayerLoop.Call(component, "Awake");
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (bActive) PlayerLoop.Call(component, "Awake");
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.bDestroyed);
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type && !c.bDestroyed);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public static GameObject Find(string name)
		{
			return PlayerLoop.objects.Find(o => o.bActive && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return PlayerLoop.objects.Find(o => o.bActive && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool bStarted;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			copy.bStarted = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine at once up to its first yield; the frame loop resumes it after that.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.bDone) PlayerLoop.coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return StartCoroutine((IEnumerator)PlayerLoop.Invoke(method, this, null));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float fSeconds;

		public WaitForSeconds(float seconds) { fSeconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		MonoBehaviour owner;
		IEnumerator routine;
		internal bool bDone;
		int nResumeFrame;
		float fResumeTime;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			bDone = routine == null;
		}

		internal bool Ready
		{
			get
			{
				return PlayerLoop.frameCount >= nResumeFrame && Time.time >= fResumeTime && (waitFor == null || waitFor.bDone);
			}
		}

		/// <summary>
		/// Runs to the next yield: WaitForSeconds waits game time, a Coroutine waits until it ends,
		/// anything else (null, WaitForEndOfFrame or its type) waits a frame.
		/// </summary>
		internal void Step()
		{
			if (!owner || !routine.MoveNext())
			{
				bDone = true;
				return;
			}
			object yielded = routine.Current;
			nResumeFrame = PlayerLoop.frameCount + 1;
			waitFor = null;
			if (yielded is WaitForSeconds) fResumeTime = Time.time + ((WaitForSeconds)yielded).fSeconds;
			else if (yielded is Coroutine) waitFor = (Coroutine)yielded;
			else if (yielded is IEnumerator) waitFor = owner.StartCoroutine((IEnumerator)yielded);
		}
	}

	/// <summary>
	/// The Unity player's frame loop, in Unity's order: Start before a component's first Update,
	/// Update, coroutines, LateUpdate; then game time moves on one fixed frame.
	/// </summary>
	public static class PlayerLoop
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;

		public static bool bCoroutinesRunning { get { return coroutines.Count > 0; } }

		public static void RunFrame()
		{
			List<Component> live = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf) live.AddRange(go.components);
			foreach (Component component in live)
			{
				if (component.bDestroyed || component.bStarted) continue;
				component.bStarted = true;
				Call(component, "Start");
			}
			foreach (Component component in live)
				if (!component.bDestroyed) Call(component, "Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
				if (!coroutine.bDone && coroutine.Ready) coroutine.Step();
			coroutines.RemoveAll(c => c.bDone);
			foreach (Component component in live)
				if (!component.bDestroyed) Call(component, "LateUpdate");
			frameCount++;
			Time.time += Time.deltaTime;
			Input.EndFrame();
		}

		internal static void Call(Component component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) Invoke(method, component, null);
		}

		/// <summary>
		/// Invokes by reflection and lets the script's own exception through as it was thrown.
		/// </summary>
		internal static object Invoke(MethodBase method, object target, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
