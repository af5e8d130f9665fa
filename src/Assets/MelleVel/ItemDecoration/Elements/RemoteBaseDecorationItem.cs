/*
 * Base decoration variant that adds a plot background sprite and reports the Base decoration type.
 */
using MelleVel.ItemDecoration;
using MelleVel.ItemDecoration.Elements;
using UnityEngine;

namespace Assets.MelleVel.ItemDecoration.Elements
{
	public class RemoteBaseDecorationItem : RemoteDecorationItem
	{
		// --------
		public Sprite PlotBackground;

        // --------
        public override ItemDecorationType Type => ItemDecorationType.Base;
    }
}
