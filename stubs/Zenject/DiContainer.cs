// Stands in for Zenject: the [Inject] attribute and a DiContainer that binds instances, injects [Inject]
// fields, properties and methods by type, and instantiates classes, components and prefabs with injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter)]
	public sealed class InjectAttribute : Attribute
	{
	}

	public class ZenjectException : Exception
	{
		public ZenjectException(string message) : base(message)
		{
		}
	}

	public class DiContainer
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		readonly Dictionary<Type, object> bound = new Dictionary<Type, object>();

		public DiContainer()
		{
			BindInstance(this);
		}

		/// <summary>Binds the instance under T, and under its own class, base classes and interfaces where those are still free.</summary>
		public void BindInstance<T>(T instance)
		{
			bound[typeof(T)] = instance;
			var type = instance.GetType();
			foreach (var t in type.GetInterfaces().Concat(Bases(type)))
			{
				if (!bound.ContainsKey(t) && t != typeof(object) && t != typeof(UnityEngine.Object))
				{
					bound[t] = instance;
				}
			}
		}

		static IEnumerable<Type> Bases(Type type)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				yield return t;
			}
		}

		public T Resolve<T>()
		{
			return (T)Resolve(typeof(T));
		}

		public object Resolve(Type type)
		{
			if (bound.TryGetValue(type, out var instance))
			{
				return instance;
			}
			throw new ZenjectException("Unable to resolve '" + type.FullName + "': nothing is bound to it");
		}

		/// <summary>Fills [Inject] fields and properties, then calls [Inject] methods, base classes first.</summary>
		public void Inject(object target)
		{
			foreach (var t in Bases(target.GetType()).Reverse())
			{
				foreach (var member in t.GetMembers(Members))
				{
					if (!member.IsDefined(typeof(InjectAttribute)))
					{
						continue;
					}
					if (member is FieldInfo field)
					{
						field.SetValue(target, Resolve(field.FieldType));
					}
					else if (member is PropertyInfo property)
					{
						property.SetValue(target, Resolve(property.PropertyType));
					}
				}
				foreach (var method in t.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute))))
				{
					Invoke(method, target);
				}
			}
		}

		object[] Arguments(MethodBase method)
		{
			return method.GetParameters().Select(p => bound.TryGetValue(p.ParameterType, out var v) ? v
				: p.HasDefaultValue ? p.DefaultValue : Resolve(p.ParameterType)).ToArray();
		}

		object Invoke(MethodBase method, object target)
		{
			try
			{
				return method is ConstructorInfo ctor ? ctor.Invoke(Arguments(method)) : method.Invoke(target, Arguments(method));
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>A plain class: its constructor with the most parameters, then injection.</summary>
		public T Instantiate<T>()
		{
			var ctor = typeof(T).GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
			var instance = (T)Invoke(ctor, null);
			Inject(instance);
			return instance;
		}

		/// <summary>AddComponent with injection before Awake and OnEnable run.</summary>
		public T InstantiateComponent<T>(GameObject gameObject) where T : Component
		{
			var component = (T)Engine.AddComponent(gameObject, typeof(T));
			Inject(component);
			Engine.Activate(gameObject);
			return component;
		}

		/// <summary>Clones the prefab under the parent, injects every MonoBehaviour of the clone, then activates it.</summary>
		public T InstantiatePrefabForComponent<T>(GameObject prefab, RectTransform parent)
		{
			var clone = Engine.Clone(prefab, parent, false);
			foreach (var behaviour in clone.GetComponentsInChildren<MonoBehaviour>(true))
			{
				Inject(behaviour);
			}
			Engine.Activate(clone);
			return clone.GetComponent<T>();
		}
	}
}
