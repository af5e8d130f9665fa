using System.Collections.Generic;

namespace MelleVel.Collections
{
	/// <summary>
	/// Base of the game's JSON lists (settings and state collections).
	/// </summary>
	public class BaseListCollection<T> : List<T>
	{
	}
}
