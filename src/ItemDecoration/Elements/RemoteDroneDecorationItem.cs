/*
 * Drone decoration variant that only reports the Drone decoration type.
 */
namespace MelleVel.ItemDecoration.Elements
{
    public class RemoteDroneDecorationItem : RemoteDecorationItem
	{
		// -----
        public override ItemDecorationType Type => ItemDecorationType.Drone;
    }
}
