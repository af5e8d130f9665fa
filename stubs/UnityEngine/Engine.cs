// Stand-in only (no Unity counterpart): the engine loop that Unity runs for the game. It keeps the
// scene, calls the MonoBehaviour messages by Unity's rules, clones object trees, fills blank
// placeholders for serialized engine references nobody set, and runs frames for the Player and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly stubs = typeof(Engine).Assembly;
		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> pending = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Every live object (roots and children), in creation order.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get { return objects.Where(o => !o.isDestroyed).ToArray(); }
		}

		/// <summary>One frame: Start for new behaviours, Update, coroutines, tweens, then the delayed Destroy calls.</summary>
		public static void Tick(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			var behaviours = Behaviours();
			foreach (var mb in behaviours)
			{
				if (!mb.started && mb.isActiveAndEnabled && !mb.isDestroyed)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (var mb in behaviours)
			{
				if (mb.started && mb.isActiveAndEnabled && !mb.isDestroyed)
				{
					Call(mb, "Update");
				}
			}
			foreach (var mb in Behaviours())
			{
				mb.StepCoroutines();
			}
			DG.Tweening.DOTween.Step(deltaTime);
			while (pending.Count > 0)
			{
				var list = pending.ToArray();
				pending.Clear();
				foreach (var o in list)
				{
					DestroyNow(o);
				}
			}
			objects.RemoveAll(o => o.isDestroyed);
		}

		/// <summary>The application quits: OnApplicationQuit on every live behaviour, as Unity sends it.</summary>
		public static void Quit()
		{
			foreach (var mb in Behaviours())
			{
				Call(mb, "OnApplicationQuit");
			}
		}

		/// <summary>Ticks over the given game time in steps, without sleeping.</summary>
		public static void Run(float seconds, float step = 1 / 30f)
		{
			for (var left = seconds; left > 1e-5f; left -= step)
			{
				Tick(Math.Min(step, left));
			}
		}

		/// <summary>Destroys everything without messages, clears tweens, time and the PlayerPrefs cache.</summary>
		public static void Reset()
		{
			foreach (var go in objects)
			{
				MarkDestroyed(go);
			}
			objects.Clear();
			pending.Clear();
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
			DG.Tweening.DOTween.Clear();
			PlayerPrefs.Reload();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => !o.isDestroyed).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject> { root };
			for (var i = 0; i < list.Count; i++)
			{
				list.AddRange(list[i].transform.children.Select(t => t.gameObject));
			}
			return list;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var found))
			{
				for (var t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
				}
				methods[(type, name)] = found;
			}
			return found;
		}

		/// <summary>
		/// Messages reach only game classes: a behaviour whose type is declared in the stubs'
		/// assembly gets none. Only a method without parameters is found, so a message that takes
		/// arguments is never called here.
		/// </summary>
		static void Call(MonoBehaviour mb, string message)
		{
			var method = FindMethod(mb.GetType(), message);
			if (method == null || mb.GetType().Assembly == stubs)
			{
				return;
			}
			try
			{
				if (method.Invoke(mb, null) is IEnumerator routine && mb.owner.activeInHierarchy)
				{
					mb.StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.transform is RectTransform))
				{
					ReplaceTransform(go, new RectTransform());
				}
				return go.transform;
			}
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!go.components.Any(required.m_Type0.IsInstanceOfType))
				{
					AddComponent(go, required.m_Type0);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			if (c is MonoBehaviour mb)
			{
				FillPlaceholders(mb);
			}
			return c;
		}

		static void ReplaceTransform(GameObject go, Transform replacement)
		{
			var old = go.transform;
			replacement.owner = go;
			replacement.CopyFrom(old);
			replacement.parentTransform = old.parentTransform;
			if (old.parentTransform != null)
			{
				var siblings = old.parentTransform.children;
				siblings[siblings.IndexOf(old)] = replacement;
			}
			replacement.children.AddRange(old.children);
			foreach (var child in old.children)
			{
				child.parentTransform = replacement;
			}
			go.components[go.components.IndexOf(old)] = replacement;
			go.transform = replacement;
			old.isDestroyed = true;
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}

		static void FillPlaceholders(MonoBehaviour mb)
		{
			for (var t = mb.GetType(); t.Assembly != stubs; t = t.BaseType)
			{
				foreach (var f in t.GetFields(Members))
				{
					// Unity leaves an unset reference field null. Here, such a field of a concrete
					// stub engine type gets a blank child object or component, or a new asset,
					// named after the field. An unset array or list field gets an empty one.
					if (IsSerialized(f) && f.GetValue(mb) == null)
					{
						var value = Placeholder(f.FieldType, f.Name, mb.transform);
						if (value != null)
						{
							f.SetValue(mb, value);
						}
					}
				}
			}
		}

		static object Placeholder(Type type, string name, Transform parent)
		{
			if (type.IsArray)
			{
				return Array.CreateInstance(type.GetElementType(), 0);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(type);
			}
			if (type.Assembly != stubs || type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || engineBases.Contains(type))
			{
				return null;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var child = new GameObject(name);
				child.transform.SetParentRaw(parent);
				return type == typeof(GameObject) ? child : AddComponent(child, type);
			}
			var asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		/// <summary>Awake (once) and OnEnable for every behaviour of the tree that is active and not yet enabled.</summary>
		internal static void Activate(GameObject root)
		{
			foreach (var go in Subtree(root))
			{
				foreach (var c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb)
					{
						Enable(mb);
					}
				}
			}
		}

		static void Enable(MonoBehaviour mb)
		{
			if (mb.isDestroyed || !mb.owner.activeInHierarchy)
			{
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.enableCalled && !mb.isDestroyed && mb.owner.activeInHierarchy)
			{
				mb.enableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb.enableCalled)
			{
				mb.enableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awoken && mb.owner.activeInHierarchy)
			{
				if (mb.enabled)
				{
					Enable(mb);
				}
				else
				{
					Disable(mb);
				}
			}
		}

		/// <summary>Runs a change of activation or parent, then OnDisable/OnEnable where activeInHierarchy changed.</summary>
		internal static void ChangeHierarchy(GameObject go, Action change)
		{
			var tree = Subtree(go);
			var before = tree.Select(o => o.activeInHierarchy).ToArray();
			change();
			for (var i = 0; i < tree.Count; i++)
			{
				if (before[i] && !tree[i].activeInHierarchy)
				{
					foreach (var mb in tree[i].components.OfType<MonoBehaviour>().ToArray())
					{
						Disable(mb);
						mb.StopAllCoroutines();
						mb.coroutines.Clear();
					}
					tree[i].RaiseDisabled();
				}
			}
			for (var i = 0; i < tree.Count; i++)
			{
				if (!before[i] && tree[i].activeInHierarchy)
				{
					Activate(tree[i]);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !pending.Contains(obj))
			{
				pending.Add(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.isDestroyed)
			{
				return;
			}
			// A Transform passed here matches no branch and stays as it was with no message,
			// whereas Unity refuses to destroy a Transform and logs an error.
			if (obj is GameObject go)
			{
				var tree = Subtree(go);
				ChangeHierarchy(go, () => go.isDestroyed = true);
				foreach (var o in tree)
				{
					foreach (var mb in o.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToArray())
					{
						Call(mb, "OnDestroy");
					}
					MarkDestroyed(o);
				}
				go.transform.SetParentRaw(null);
			}
			else if (obj is MonoBehaviour mb)
			{
				Disable(mb);
				mb.StopAllCoroutines();
				mb.coroutines.Clear();
				if (mb.awoken)
				{
					Call(mb, "OnDestroy");
				}
				mb.owner.components.Remove(mb);
				mb.isDestroyed = true;
			}
			else if (!(obj is Transform))
			{
				(obj as Component)?.owner.components.Remove((Component)obj);
				obj.isDestroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.isDestroyed = true;
			foreach (var c in go.components)
			{
				c.isDestroyed = true;
				(c as MonoBehaviour)?.coroutines.Clear();
			}
			foreach (var d in go.disposeOnDestroy.ToArray())
			{
				d.Dispose();
			}
			go.disposeOnDestroy.Clear();
		}

		/// <summary>Instantiate: clones the whole tree, references inside it point at the clone's parts.</summary>
		internal static T Clone<T>(T original, Transform parent, bool activate) where T : Object
		{
			if (!(original is GameObject) && !(original is Component))
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, null);
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(source, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component from && !(from is Transform))
				{
					CopyFields(from, pair.Value, map);
				}
			}
			root.name = source.name + "(Clone)";
			root.transform.SetParentRaw(parent);
			if (activate)
			{
				Activate(root);
			}
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.SetActiveRaw(source.activeSelf);
			map[source] = go;
			foreach (var c in source.components)
			{
				Component copy;
				if (c is Transform t)
				{
					copy = t is RectTransform ? AddComponent(go, typeof(RectTransform)) : go.transform;
					go.transform.CopyFrom(t);
				}
				else
				{
					copy = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(go, copy);
					if (c is Behaviour b)
					{
						((Behaviour)copy).enabled = b.enabled;
					}
				}
				map[c] = copy;
			}
			foreach (var child in source.transform.children)
			{
				CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(Members))
				{
					if (t.Assembly == stubs || IsSerialized(f))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (map == null || value == null)
			{
				return value;
			}
			if (value is Object o)
			{
				return map.TryGetValue(o, out var clone) ? clone : value;
			}
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (var i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}
}
