// Stand-in for the Unity engine: objects, components and messages. Only what the game calls,
// with just enough behaviour for its scripts to run; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = string.Empty;
		internal bool m_destroyed;
		internal bool m_keepOnLoad;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool(Object obj) { return !IsNull(obj); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.m_destroyed; }

		public static T Instantiate<T>(T original) where T : Object
		{
			var source = original is Component ? ((Component)(Object)original).gameObject : original as GameObject;
			var map = new Dictionary<Object, Object>();
			var clone = source.CloneInto(null, map, source.name + "(Clone)");
			foreach (var pair in map)
			{
				if (pair.Value is Component)
				{
					for (var type = pair.Value.GetType(); type != typeof(Component); type = type.BaseType)
					{
						foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							Object target;
							if (typeof(Object).IsAssignableFrom(field.FieldType) && field.GetValue(pair.Value) is Object value && map.TryGetValue(value, out target))
							{
								field.SetValue(pair.Value, target);
							}
						}
					}
				}
			}
			clone.Enter();
			return (T)(original is Component ? map[original] : clone);
		}

		/// <summary>
		/// The rotation is ignored here. Unity applies it to the clone.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var clone = Instantiate(original);
			(clone is Component ? ((Component)(Object)clone).gameObject : clone as GameObject).transform.position = position;
			return clone;
		}

		/// <summary>
		/// Takes effect at once here, children and components included. Unity delays the
		/// destruction until after the current frame's update.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject)
			{
				var go = (GameObject)obj;
				foreach (var child in go.transform.m_children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (var component in go.m_components)
				{
					component.m_destroyed = true;
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.m_children.Remove(go.transform);
				}
				Engine.s_objects.Remove(go);
			}
			else if (obj is Component)
			{
				((Component)obj).gameObject?.m_components.Remove((Component)obj);
			}
			obj.m_destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target is Component ? ((Component)target).gameObject : target).m_keepOnLoad = true;
		}

		/// <summary>Stand-in only: whether DontDestroyOnLoad kept this object.</summary>
		public bool keptOnLoad { get { return (this is Component ? ((Component)this).gameObject : this).m_keepOnLoad; } }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_inScene;
		bool m_active = true;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_inScene = inScene;
			Attach(new Transform());
			if (inScene)
			{
				Engine.s_objects.Add(this);
			}
		}

		public static GameObject Find(string name) { return Engine.s_objects.Find(o => o.name == name && o.activeInHierarchy); }

		public Transform transform { get { return (Transform)m_components[0]; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity, which sends it to each enabled
		/// behaviour.
		/// </summary>
		public void SetActive(bool value)
		{
			if (m_active != value)
			{
				m_active = value;
				Enter();
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			Attach(component);
			if (m_inScene && activeInHierarchy)
			{
				component.Wake();
			}
			return component;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (var component in m_components)
			{
				if (type.IsInstanceOfType(component) && !component.m_destroyed)
				{
					return component;
				}
			}
			return null;
		}

		public void SendMessage(string method, object value)
		{
			foreach (var component in m_components.ToArray())
			{
				Engine.Send(component, method, value);
			}
		}

		void Attach(Component component)
		{
			component.m_gameObject = this;
			m_components.Add(component);
		}

		// Awake and OnEnable for every component that has become active in the scene.
		internal void Enter()
		{
			if (!m_inScene || !activeInHierarchy)
			{
				return;
			}
			foreach (var component in m_components.ToArray())
			{
				component.Wake();
			}
			foreach (var child in transform.m_children.ToArray())
			{
				child.gameObject.Enter();
			}
		}

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map, string cloneName)
		{
			var clone = new GameObject(cloneName, true);
			clone.m_active = m_active;
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.position = transform.position;
			clone.transform.localScale = transform.localScale;
			clone.transform.parent = parent;
			foreach (var component in m_components)
			{
				if (!(component is Transform))
				{
					var copy = component.Copy();
					clone.Attach(copy);
					map[component] = copy;
				}
			}
			foreach (var child in transform.m_children)
			{
				child.gameObject.CloneInto(clone.transform, map, child.name);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awake;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }

		/// <summary>The first T on this object or its active children.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			var found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; ++i)
			{
				found = transform.GetChild(i).gameObject.activeSelf ? transform.GetChild(i).GetComponentInChildren<T>() : null;
			}
			return found;
		}

		/// <summary>Calls the method on every component of this object and of each parent.</summary>
		public void SendMessageUpwards(string method, object value)
		{
			for (var t = transform; t != null; t = t.parent)
			{
				t.gameObject.SendMessage(method, value);
			}
		}

		internal virtual Component Copy()
		{
			// A shallow copy, so lists and other reference fields are shared between original and
			// clone. Unity's Instantiate gives the clone its own copies of serialized fields.
			var copy = (Component)MemberwiseClone();
			copy.m_awake = false;
			return copy;
		}

		internal void Wake()
		{
			if (!m_awake)
			{
				m_awake = true;
				Engine.Send(this, "Awake");
			}
			if (this is Behaviour && ((Behaviour)this).enabled)
			{
				Engine.Send(this, "OnEnable");
			}
		}
	}

	public class Transform : Component
	{
		internal List<Transform> m_children = new List<Transform>();
		Transform m_parent;

		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				m_parent?.m_children.Remove(this);
				m_parent = value;
				m_parent?.m_children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				// Disabling sends no OnDisable here. Unity sends it.
				if (m_enabled != value)
				{
					m_enabled = value;
					if (value && m_awake && gameObject.activeInHierarchy)
					{
						Engine.Send(this, "OnEnable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.m_done)
			{
				Engine.s_coroutines.Add(coroutine);
			}
			return coroutine;
		}

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.m_started = false;
			return copy;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// A running coroutine. It resumes once a frame; a yielded IEnumerator runs nested to its end,
	/// a yielded Coroutine is waited for, anything else waits one frame.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour m_owner;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		Coroutine m_waitFor;
		internal bool m_done;
		internal int m_frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}

		internal void Step()
		{
			m_frame = Time.frameCount;
			while (!m_done)
			{
				if (!m_owner || !m_owner.gameObject.activeInHierarchy)
				{
					m_done = true;
					return;
				}
				if (m_waitFor != null)
				{
					if (!m_waitFor.m_done)
					{
						return;
					}
					m_waitFor = null;
				}
				var top = m_stack.Peek();
				if (!top.MoveNext())
				{
					m_stack.Pop();
					m_done = m_stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator)
				{
					m_stack.Push((IEnumerator)top.Current);
				}
				else if (top.Current is Coroutine)
				{
					m_waitFor = (Coroutine)top.Current;
				}
				else
				{
					return;
				}
			}
		}
	}
}
