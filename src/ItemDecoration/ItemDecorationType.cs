/*
 * Lists the item decoration kinds, with Base first at value 0.
 */
namespace MelleVel.ItemDecoration
{
	public enum ItemDecorationType
	{
		Base,
		Couch,
		Drone,
		Kennel,
		LED,
		Ride
	}
}
