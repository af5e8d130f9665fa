// Stands in for UnityEngine.Object: names, Instantiate, Destroy and Unity's null comparison
// (a destroyed object equals null).
namespace UnityEngine
{
	public class Object
	{
		internal bool isDestroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.isDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Engine.Clone(original, null, true);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return Engine.Clone(original, parent, true);
		}

		public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
		{
			return Engine.Clone(original, parent, true);
		}

		/// <summary>Destroyed at the end of the current (or next) Engine.Tick, as Unity does at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}
	}
}
