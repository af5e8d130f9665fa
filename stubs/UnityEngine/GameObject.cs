// Stands in for UnityEngine.GameObject: components, activation (activeSelf/activeInHierarchy) and the
// hooks UniRx's AddTo/TakeUntilDisable use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<IDisposable> disposeOnDestroy = new List<IDisposable>();
		internal event Action Disabled;
		bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Engine.Attach(this, transform);
			Engine.Register(this);
		}

		public Transform transform { get; internal set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void SetActiveRaw(bool value)
		{
			active = value;
		}

		internal void RaiseDisabled()
		{
			Disabled?.Invoke();
		}

		public void SetActive(bool value)
		{
			if (active != value)
			{
				Engine.ChangeHierarchy(this, () => active = value);
			}
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.GetComponentsInChildren<T>(includeInactive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			var c = Engine.AddComponent(this, componentType);
			Engine.Activate(this);
			return c;
		}
	}
}
