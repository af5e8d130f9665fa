/*
 * LED decoration variant with a popup icon, reporting the LED decoration type.
 */
using UnityEngine;

namespace MelleVel.ItemDecoration.Elements
{
	public class RemoteLEDDecorationItem : RemoteDecorationItem
	{
		// --------
		public Sprite PopupIcon;

		// --------
        public override ItemDecorationType Type => ItemDecorationType.LED;
    }
}
