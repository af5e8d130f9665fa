/*
 * Base for remote decoration assets: on and off icons, an abstract type tag, and the object to
 * clone, which defaults to itself.
 */
using MelleVel.Assets;
using UnityEngine;

namespace MelleVel.ItemDecoration.Elements
{
	public abstract class RemoteDecorationItem : AssetContainer
	{
		// --------
		public Sprite Icon;
		public Sprite IconOff;

		// --------
		public abstract ItemDecorationType Type { get; }
		public virtual GameObject CloneObject => this.gameObject;
    }
}
