// Stands in for Sirenix.OdinInspector (Odin Inspector): editor-only attributes with no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
	public sealed class RequiredAttribute : Attribute
	{
	}

	public sealed class ShowInInspectorAttribute : Attribute
	{
	}
}
