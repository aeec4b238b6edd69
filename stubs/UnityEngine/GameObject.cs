// Stands in for the Unity engine: GameObject, a named node holding components. On an object made
// from a prefab or by the start, GetComponent<T>() adds a T when none is there, as the prefab
// would have held it (never a button's or entry's event receiver: the prefab names those).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		/// <summary>A loaded prefab (or a part of one): it never runs and is not in the scene.</summary>
		internal bool _isTemplate;
		/// <summary>Made from a prefab or by the start: missing components are added on GetComponent.</summary>
		internal bool _fromPrefabOrScene;
		private readonly Transform _transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			FrameLoop.Register(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		/// <summary>
		/// Active itself and all its parents; false for prefabs, which are not in the scene.
		/// </summary>
		public bool activeInHierarchy
		{
			get
			{
				if (_isTemplate || _destroyed) return false;
				for (Transform t = _transform; t is not null; t = t._parent)
				{
					if (!t._gameObject._activeSelf) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			FrameLoop.RefreshActivation(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return AddComponentInternal(componentType, true);
		}

		internal Component AddComponentInternal(Type componentType, bool addRequired)
		{
			if (componentType == typeof(Transform)) return _transform;
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component._gameObject = this;
			_components.Add(component);
			if (addRequired)
			{
				foreach (Type required in ComponentType.Of(componentType).Required)
				{
					if (FindComponent(required) is null) AddComponentInternal(required, true);
				}
			}
			FrameLoop.ComponentAdded(component);
			return component;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (!c._destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return GetComponent(typeof(T)) is T found ? found : default(T);
		}

		public Component GetComponent(Type type)
		{
			Component found = FindComponent(type);
			if (found is null && _fromPrefabOrScene && !_destroyed && ComponentType.CanAutoCreate(type))
			{
				if (_isTemplate) return AddComponentInternal(type, true);
				// The prefab names every button's and entry's event receiver: asking an object for
				// another kind (is this thumbnail that kind of entry?) finds none, as in Unity.
				if (ComponentType.DerivesFrom(type, "WidgetEventReceiver")) return null;
				FrameLoop.OpenBatch();
				found = AddComponentInternal(type, true);
				FrameLoop.CloseBatch();
			}
			return found;
		}

		public Component GetComponent(string type)
		{
			Type t = Prefab.FindComponentType(type);
			return t is null ? null : GetComponent(t);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components)
			{
				if (!c._destroyed && c is T t) list.Add(t);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			CollectInChildren(_transform, includeInactive, list);
			return list.ToArray();
		}

		private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
		{
			GameObject go = t._gameObject;
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go._components)
			{
				if (!c._destroyed && c is T found) list.Add(found);
			}
			foreach (Transform child in t._children) CollectInChildren(child, includeInactive, list);
		}

		/// <summary>
		/// Calls the method of that name (public or not, with no parameter or one) on every component.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!FrameLoop.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// SendMessage to this object and every active object below it.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Transform t in GetComponentsInChildren<Transform>(false))
			{
				received |= FrameLoop.SendMessageTo(t._gameObject, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// The first active object with that name, in creation order.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in FrameLoop.AllObjects)
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}
	}
}
