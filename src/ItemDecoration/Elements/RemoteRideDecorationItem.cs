/*
 * Ride decoration variant with a popup icon whose clone object is its first child instead of
 * itself.
 */
using UnityEngine;

namespace MelleVel.ItemDecoration.Elements
{
    public class RemoteRideDecorationItem : RemoteDecorationItem
	{
		// --------
		public Sprite PopupIcon;

		// --------
        public override ItemDecorationType Type => ItemDecorationType.Ride;
        public override GameObject CloneObject
        {
            get
            {
                // Each read renames that child to the parent's name plus " [Truck]", so the name
                // does not grow across reads; with no children, GetChild throws.
                var Child = base.CloneObject.transform.GetChild(0).gameObject;
                Child.name = base.CloneObject.name + " [Truck]";
                return Child;
            }
        }
    }
}
