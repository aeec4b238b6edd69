// Stands in for the Unity engine: Component, Behaviour, MonoBehaviour and Transform. The lifecycle
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found by
// reflection and called by the FrameLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;
		/// <summary>Added while a scene or a prefab copy is being built: waits for its Awake.</summary>
		internal bool _pending;
		internal bool _awoken;
		/// <summary>OnEnable called and no OnDisable since.</summary>
		internal bool _onEnabled;
		internal bool _started;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		/// <summary>
		/// The AudioSource on the object; one is added when there is none.
		/// </summary>
		public AudioSource audio
		{
			get
			{
				AudioSource source = _gameObject.FindComponent(typeof(AudioSource)) as AudioSource;
				return source is not null ? source : _gameObject.AddComponent<AudioSource>();
			}
		}

		internal virtual bool IsEnabled
		{
			get { return true; }
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return _gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			_gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				FrameLoop.RefreshComponent(this);
			}
		}

		internal override bool IsEnabled
		{
			get { return _enabled; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> _coroutines;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return FrameLoop.StartCoroutine(this, routine, null);
		}

		/// <summary>
		/// Starts the coroutine method of that name (public or not, with no parameter or one).
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object routine = FrameLoop.CallMethod(this, methodName, value);
			return FrameLoop.StartCoroutine(this, (IEnumerator)routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			FrameLoop.StopCoroutines(this, co => co._routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			FrameLoop.StopCoroutines(this, co => co == routine);
		}

		public void StopCoroutine(string methodName)
		{
			FrameLoop.StopCoroutines(this, co => co._methodName == methodName);
		}

		public void StopAllCoroutines()
		{
			FrameLoop.StopCoroutines(this, co => true);
		}

		/// <summary>
		/// Calls the method of that name after the given simulated seconds.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			FrameLoop.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			FrameLoop.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			FrameLoop.CancelInvokes(this, methodName);
		}

		public bool IsInvoking()
		{
			return FrameLoop.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return FrameLoop.IsInvoking(this, methodName);
		}
	}

	/// <summary>
	/// Position, rotation and scale are plain stored values; parent and children form the tree.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		/// <summary>
		/// Setting it moves the object (OnEnable / OnDisable follow when that changes its activity).
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (ReferenceEquals(value, _parent)) return;
				SetParentInternal(value);
				FrameLoop.RefreshActivation(_gameObject);
			}
		}

		internal void SetParentInternal(Transform newParent)
		{
			if (ReferenceEquals(newParent, _parent)) return;
			if (_parent is not null) _parent._children.Remove(this);
			_parent = newParent;
			if (newParent is not null) newParent._children.Add(this);
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		/// <summary>
		/// The child with that name, or the descendant at a path such as "A/B"; null when none.
		/// </summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current._children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next is null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		/// <summary>
		/// Moves this transform to the end of its parent's children.
		/// </summary>
		public void SetAsLastSibling()
		{
			if (_parent is null) return;
			_parent._children.Remove(this);
			_parent._children.Add(this);
		}

		public void DetachChildren()
		{
			foreach (Transform child in _children.ToArray()) child.parent = null;
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}
}
