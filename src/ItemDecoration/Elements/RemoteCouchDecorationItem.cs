/*
 * Couch decoration variant that only reports the Couch decoration type.
 */
namespace MelleVel.ItemDecoration.Elements
{
    public class RemoteCouchDecorationItem : RemoteDecorationItem
	{
		// -----
        public override ItemDecorationType Type => ItemDecorationType.Couch;
    }
}
