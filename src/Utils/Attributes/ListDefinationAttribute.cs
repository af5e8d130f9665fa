using System;

namespace MelleVel.Utils.Attributes
{
	/// <summary>
	/// Names a settings or state collection class and the type of its elements.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ListDefinationAttribute : Attribute
	{
		public string Name { get; private set; }
		public Type ElementType { get; private set; }

		public ListDefinationAttribute(string name, Type elementType)
		{
			Name = name;
			ElementType = elementType;
		}
	}
}
