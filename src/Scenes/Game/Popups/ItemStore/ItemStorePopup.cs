using MelleVel.Base;
using MelleVel.ItemDecoration;

namespace MelleVel.Scenes.Game.Popups.ItemStore
{
	/// <summary>
	/// The store of item decorations bought with gold bars; the store's items are not part of this
	/// build, so it shows only itself.
	/// </summary>
	public class ItemStorePopup : BasePopup
	{
		/// <summary>
		/// The decoration type to open the store on; null for the first page.
		/// </summary>
		public ItemDecorationType? OpenedOn { get; protected set; }

		public void Show(bool force, ItemDecorationType? openOn)
		{
			OpenedOn = openOn;
			Show(force);
		}
	}
}
