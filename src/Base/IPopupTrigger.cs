namespace MelleVel.Base
{
	/// <summary>
	/// A request to show a popup, as the popup manager queues it.
	/// </summary>
	public interface IPopupTrigger
	{
		BasePopup Popup { get; }

		int Priority { get; }

		bool HidePreviousPopupOnShow { get; }

		bool Force { get; set; }

		/// <summary>
		/// Set while its popup is hidden under another and comes back when that one closes.
		/// </summary>
		bool QueuedHide { get; set; }

		/// <summary>
		/// Runs when the popup is actually shown.
		/// </summary>
		void Setup();
	}
}
