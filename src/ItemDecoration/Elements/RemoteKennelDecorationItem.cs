/*
 * Kennel decoration variant with a dogs anchor transform, reporting the Kennel type.
 */
using UnityEngine;

namespace MelleVel.ItemDecoration.Elements
{
	public class RemoteKennelDecorationItem : RemoteDecorationItem
	{
		// --------
		public Transform DogsAnchor;

		// --------
		public override ItemDecorationType Type => ItemDecorationType.Kennel;
    }
}
