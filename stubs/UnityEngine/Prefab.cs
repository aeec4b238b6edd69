// Stands in for the Unity engine's prefabs and scene references: reading a prefab from its plain
// text form, Instantiate (a deep copy), and the inspector references a scene or prefab would hold.
//
// Prefab file (Assets/Resources/<path>.prefab), one statement a line, '#' starts a comment:
//   RootComp1 Field=Value Field2="a value with spaces" RootComp2   components of the root (first line);
//                                                                  a component already there is set, not added again;
//                                                                  onChange=Method adds to an EventDelegate list;
//                                                                  Field=3,4 fills an array of plain values
//   Child/Path: CompA Field=Value CompB                            a child (path parts made as needed)
//   Child/Path: inactive CompA                                     a child saved inactive (its m_IsActive off)
//   Field = Other/Prefab                                           prefab reference (Resources "Prefabs/Other/Prefab")
//   Child/Path: Field = Other/Prefab                               the same on a child's components
//   Field = ./Child/Path                                           a reference to an object of this prefab (its component)
//   Field[3]                                                       array field: 3 new children (or blank assets)
//   Child/Path: Field -> Other/Child                               reference to an object of this prefab (path from the
//                                                                  root): the object itself, or its component of the field's type
//   Field -> Child/A Child/B                                       an array field: one element a path
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	internal static class Prefab
	{
		private static readonly Dictionary<string, Type> _componentTypes = new Dictionary<string, Type>();
		private static int _assembliesSeen;

		#region Instantiate
		internal static Object Instantiate(Object original)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return CopyTree(go, null);
			if (original is Component c)
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				CopyTree(c._gameObject, map);
				return map[c];
			}
			return original.CloneBlank();
		}

		/// <summary>
		/// Copies the object, its children and their components; serialized fields that point
		/// inside the copied tree point to the copies. Inspector references, Awake and OnEnable follow.
		/// </summary>
		private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			map ??= new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			FrameLoop.OpenBatch();
			GameObject copy = CopyObject(original, null, map, pairs);
			copy.name = original.name + "(Clone)";
			foreach ((Component from, Component to) in pairs)
			{
				foreach (FieldInfo f in ComponentType.Of(from.GetType()).Serialized)
				{
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			FrameLoop.CloseBatch();
			return copy;
		}

		private static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(original.name);
			copy._activeSelf = original._activeSelf;
			copy._fromPrefabOrScene = original._fromPrefabOrScene;
			copy.layer = original.layer;
			Transform from = original.transform, to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.position = from.position;
			to.rotation = from.rotation;
			to.SetParentInternal(parent);
			map[original] = copy;
			map[from] = to;
			foreach (Component c in original._components.ToArray())
			{
				if (c is Transform || c._destroyed) continue;
				Component added = copy.AddComponentInternal(c.GetType(), false);
				if (c is Behaviour b) ((Behaviour)added)._enabled = b._enabled;
				map[c] = added;
				pairs.Add((c, added));
			}
			foreach (Transform child in from._children.ToArray())
			{
				if (!child._gameObject._destroyed) CopyObject(child._gameObject, to, map, pairs);
			}
			return copy;
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value is not null && !value.GetType().IsValueType && value is not string && ComponentType.IsSerializable(value.GetType()))
			{
				// A [Serializable] class is kept by value: the copy gets its own, references remapped.
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				foreach (FieldInfo f in ComponentType.Of(value.GetType()).Serialized) f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
		#endregion

		#region Inspector references
		/// <summary>
		/// Fills a component's null serialized fields as a scene or prefab would have them: strings
		/// empty, arrays and lists empty; a component field gets the nearest object named after the
		/// field (its component of that type, added if missing; none inside another object of the
		/// component's class), else that component on the object or
		/// its nearest parent, else a new child named after the field carrying one; a GameObject or
		/// Transform field gets the nearest object named after the field, else a new child.
		/// [HideInInspector] fields are set by code, so they get no objects.
		/// </summary>
		internal static void FillReferences(Component component)
		{
			foreach (FieldInfo f in ComponentType.Of(component.GetType()).Serialized)
			{
				object value = f.GetValue(component);
				if (value is not null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(component, string.Empty);
				else if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType) f.SetValue(component, Activator.CreateInstance(t));
				else if (f.IsDefined(typeof(HideInInspector), true)) continue;
				else if (t == typeof(GameObject)) f.SetValue(component, NamedChild(component._gameObject, f.Name, component.GetType()));
				else if (t == typeof(Transform)) f.SetValue(component, NamedChild(component._gameObject, f.Name, component.GetType()).transform);
				else if (ComponentType.IsReferable(t)) f.SetValue(component, FindOrCreate(component._gameObject, f.Name, t, component.GetType()));
			}
		}

		/// <summary>
		/// Abstract classes are only looked up; so are screens and overlays (classes deriving from
		/// UIScreenOrOverlay): a screen is never a part of a button, so the field stays null.
		/// </summary>
		private static Component FindOrCreate(GameObject go, string name, Type type, Type owner)
		{
			bool create = ComponentType.CanAutoCreate(type) && !ComponentType.DerivesFrom(type, "UIScreenOrOverlay");
			GameObject named = FindNamed(go, name, owner);
			Component held = named?.FindComponent(type);
			if (held is not null || (named is not null && create)) return held ?? named.AddComponentInternal(type, true);
			for (Transform t = go.transform; t is not null; t = t._parent)
			{
				Component found = t._gameObject.FindComponent(type);
				if (found is not null) return found;
			}
			return create ? NamedChild(go, name, owner).AddComponentInternal(type, true) : null;
		}

		private static GameObject NamedChild(GameObject go, string name, Type owner)
		{
			GameObject named = FindNamed(go, name, owner);
			if (named is not null) return named;
			GameObject child = new GameObject(name);
			child._fromPrefabOrScene = true;
			child.transform.SetParentInternal(go.transform);
			return child;
		}

		/// <summary>
		/// The nearest object with that name in go's tree: below go first, then below (or being)
		/// its parent, and so on up, nearest levels first. Another object carrying the owner's class
		/// is not searched: what is named there is that object's own (each slot's label).
		/// </summary>
		private static GameObject FindNamed(GameObject go, string name, Type owner)
		{
			Transform searched = null;
			for (Transform top = go.transform; top is not null; searched = top, top = top._parent)
			{
				if (searched is not null && top.name == name && !top._gameObject._destroyed) return top._gameObject;
				Queue<Transform> queue = new Queue<Transform>(top._children);
				while (queue.Count > 0)
				{
					Transform t = queue.Dequeue();
					if (t == searched || t._gameObject._destroyed || t._gameObject.FindComponent(owner) is not null) continue;
					if (t.name == name) return t._gameObject;
					foreach (Transform child in t._children) queue.Enqueue(child);
				}
			}
			return null;
		}
		#endregion

		#region Reading prefab files
		/// <summary>
		/// The class deriving from Component with that simple name, in any loaded assembly.
		/// </summary>
		internal static Type FindComponentType(string name)
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (!_componentTypes.ContainsKey(name) && assemblies.Length != _assembliesSeen)
			{
				_assembliesSeen = assemblies.Length;
				foreach (Assembly assembly in assemblies)
				{
					Type[] types;
					try
					{
						types = assembly.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = Array.FindAll(e.Types, t => t is not null);
					}
					foreach (Type t in types)
					{
						if (typeof(Component).IsAssignableFrom(t) && !_componentTypes.ContainsKey(t.Name)) _componentTypes[t.Name] = t;
					}
				}
			}
			return _componentTypes.TryGetValue(name, out Type found) ? found : null;
		}

		/// <summary>
		/// Builds the prefab template (null file: a blank object, for missing art). The template is
		/// handed to remember before its lines are read, so prefabs may refer to each other.
		/// </summary>
		internal static GameObject Load(string resourcePath, string file, Action<GameObject> remember)
		{
			FrameLoop._buildingTemplate++;
			try
			{
				GameObject root = new GameObject(resourcePath.Substring(resourcePath.LastIndexOf('/') + 1));
				remember(root);
				if (file is null) return root;
				int lineNumber = 0;
				foreach (string raw in File.ReadAllLines(file))
				{
					lineNumber++;
					try
					{
						ReadLine(root, raw);
					}
					catch (Exception e)
					{
						Debug.LogError("prefab " + resourcePath + " line " + lineNumber + ": " + e.Message);
					}
				}
				return root;
			}
			finally
			{
				FrameLoop._buildingTemplate--;
			}
		}

		private static void ReadLine(GameObject root, string raw)
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			GameObject target = root;
			Match path = Regex.Match(line, "^([^=\"\\[\\]:]+):(\\s|$)");
			if (path.Success)
			{
				foreach (string part in path.Groups[1].Value.Trim().Split('/')) target = Child(target, part.Trim());
				line = line.Substring(path.Length).Trim();
				if (line.Length == 0) return;
			}
			List<string> tokens = Tokenize(line);
			Match array = Regex.Match(line, "^(\\w+)\\[(\\d+)\\]$");
			if (array.Success)
			{
				FillArray(target, array.Groups[1].Value, int.Parse(array.Groups[2].Value));
			}
			else if (tokens.Count >= 3 && tokens[1] == "->")
			{
				SetLink(target, root, tokens[0], tokens.GetRange(2, tokens.Count - 2));
			}
			else if (tokens.Count >= 2 && tokens[1] == "=")
			{
				SetReference(target, tokens[0], string.Join(" ", tokens.GetRange(2, tokens.Count - 2)));
			}
			else if (tokens[0].Contains('='))
			{
				int eq = tokens[0].IndexOf('=');
				SetReference(target, tokens[0].Substring(0, eq), tokens[0].Substring(eq + 1));
			}
			else
			{
				Component current = null;
				foreach (string token in tokens)
				{
					int eq = token.IndexOf('=');
					if (token == "inactive") target._activeSelf = false;
					else if (eq < 0)
					{
						Type type = FindComponentType(token) ?? throw new Exception("no component class named " + token);
						current = target._components.Find(c => c.GetType() == type) ?? target.AddComponentInternal(type, true);
					}
					else
					{
						SetValue(current, token.Substring(0, eq), token.Substring(eq + 1));
					}
				}
			}
		}

		/// <summary>
		/// Splits on blanks; double quotes keep blanks inside a token and are dropped.
		/// </summary>
		private static List<string> Tokenize(string line)
		{
			List<string> tokens = new List<string>();
			StringBuilder current = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char ch in line)
			{
				if (ch == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (char.IsWhiteSpace(ch) && !quoted)
				{
					if (any) tokens.Add(current.ToString());
					current.Clear();
					any = false;
				}
				else
				{
					current.Append(ch);
					any = true;
				}
			}
			if (any) tokens.Add(current.ToString());
			return tokens;
		}

		private static GameObject Child(GameObject parent, string name)
		{
			Transform found = parent.transform.Find(name);
			if (found is not null) return found._gameObject;
			GameObject child = new GameObject(name);
			child.transform.SetParentInternal(parent.transform);
			return child;
		}

		/// <summary>
		/// The field or settable property of that name on the component's class, public or not.
		/// </summary>
		private static (MemberInfo, Type) MemberOf(Component c, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = c.GetType(); t is not null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, flags);
				if (f is not null) return (f, f.FieldType);
				PropertyInfo p = t.GetProperty(name, flags);
				if (p is not null && p.CanWrite) return (p, p.PropertyType);
			}
			return (null, null);
		}

		/// <summary>
		/// The first component on the object with a field or settable property of that name.
		/// </summary>
		private static (Component, MemberInfo, Type) Member(GameObject go, string name)
		{
			foreach (Component c in go._components)
			{
				(MemberInfo member, Type type) = MemberOf(c, name);
				if (member is not null) return (c, member, type);
			}
			throw new Exception("no component of " + go.name + " has a field " + name);
		}

		private static void Assign(Component c, MemberInfo member, object value)
		{
			if (member is FieldInfo f) f.SetValue(c, value);
			else ((PropertyInfo)member).SetValue(c, value);
		}

		private static void SetValue(Component c, string name, string text)
		{
			if (c is null) throw new Exception(name + "= comes before any component name");
			(MemberInfo member, Type type) = MemberOf(c, name);
			if (member is null) throw new Exception(c.GetType().Name + " has no field " + name);
			object value;
			if (type == typeof(List<EventDelegate>)) value = AddDelegate(c, (List<EventDelegate>)GetMember(c, member), text);
			else if (type == typeof(string)) value = text;
			else if (type == typeof(bool)) value = bool.Parse(text);
			else if (type.IsEnum) value = Enum.Parse(type, text, true);
			else if (type.IsArray)
			{
				string[] items = text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Convert.ChangeType(items[i], type.GetElementType(), CultureInfo.InvariantCulture), i);
				value = array;
			}
			else value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			Assign(c, member, value);
		}

		private static object GetMember(Component c, MemberInfo member)
		{
			return member is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)member).GetValue(c);
		}

		/// <summary>
		/// `onChange=Method`: a delegate calling Method on the nearest component that has it (the
		/// widget's object, then its parents), as the inspector wires one to a target component.
		/// </summary>
		private static List<EventDelegate> AddDelegate(Component c, List<EventDelegate> list, string method)
		{
			for (Transform t = c.transform; t is not null; t = t._parent)
			{
				foreach (Component target in t._gameObject._components)
				{
					if (target is MonoBehaviour mb && EventDelegate.FindMethod(target.GetType(), method) is not null)
					{
						list.Add(new EventDelegate(mb, method));
						return list;
					}
				}
			}
			throw new Exception("no component of " + c.name + " or its parents has a method " + method);
		}

		private static void SetReference(GameObject go, string name, string prefabPath)
		{
			(Component owner, MemberInfo member, Type type) = Member(go, name);
			object value;
			if (prefabPath.StartsWith("./"))
			{
				GameObject target = go;
				foreach (string part in prefabPath.Substring(2).Split('/')) target = Child(target, part);
				value = type == typeof(GameObject) ? target : type == typeof(Transform) ? target.transform : target.FindComponent(type) ?? target.AddComponentInternal(type, true);
			}
			else if (type == typeof(GameObject) || type == typeof(Transform) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = (GameObject)Resources.Load("Prefabs/" + prefabPath);
				value = type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
			}
			else
			{
				value = Resources.Load(prefabPath);
			}
			Assign(owner, member, value);
		}

		/// <summary>
		/// A field pointing at another object of the same prefab, as one object may be held by two
		/// fields of different types (a button's GameObject and its script); an array field gets one
		/// element a path.
		/// </summary>
		private static void SetLink(GameObject go, GameObject root, string name, List<string> paths)
		{
			(Component owner, MemberInfo member, Type type) = Member(go, name);
			Type element = type.IsArray ? type.GetElementType() : type;
			Array all = Array.CreateInstance(element, paths.Count);
			for (int i = 0; i < paths.Count; i++)
			{
				GameObject linked = root;
				foreach (string part in paths[i].Split('/')) linked = Child(linked, part.Trim());
				all.SetValue(element == typeof(GameObject) ? linked : element == typeof(Transform) ? linked.transform : linked.FindComponent(element) ?? linked.AddComponentInternal(element, true), i);
			}
			Assign(owner, member, type.IsArray ? all : all.GetValue(0));
		}

		private static void FillArray(GameObject go, string name, int count)
		{
			(Component owner, MemberInfo member, Type type) = Member(go, name);
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			Array array = Array.CreateInstance(element, count);
			for (int i = 0; i < count; i++)
			{
				object item;
				if (element == typeof(GameObject)) item = Child(go, name + i);
				else if (element == typeof(Transform)) item = Child(go, name + i).transform;
				else if (typeof(Component).IsAssignableFrom(element))
				{
					GameObject child = Child(go, name + i);
					item = child.FindComponent(element) ?? (ComponentType.CanAutoCreate(element) ? child.AddComponentInternal(element, true) : null);
				}
				else if (typeof(Object).IsAssignableFrom(element))
				{
					Object blank = (Object)Activator.CreateInstance(element, true);
					blank.name = name + i;
					item = blank;
				}
				else if (element == typeof(string)) item = string.Empty;
				else item = element.IsValueType ? Activator.CreateInstance(element) : null;
				array.SetValue(item, i);
			}
			if (type.IsArray) Assign(owner, member, array);
			else
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in array) list.Add(item);
				Assign(owner, member, list);
			}
		}
		#endregion
	}
}
