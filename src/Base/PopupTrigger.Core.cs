namespace MelleVel.Base
{
	/// <summary>
	/// A trigger whose priority and hide-previous flag can be set by the caller (otherwise the
	/// popup's own). DelayedExecution makes it wait while a popup of equal or higher priority is
	/// open. Force still lifts the priority by 1000.
	/// </summary>
	public partial class PopupTrigger : PopupTrigger<BasePopup>, IPopupTrigger
	{
		private int? mPriority;
		private bool? mHidePreviousPopupOnShow;

		public bool DelayedExecution { get; set; }

		public new int Priority
		{
			get { return (mPriority ?? Popup.Priority) + (Force ? 1000 : 0); }
			set { mPriority = value; }
		}

		public new bool HidePreviousPopupOnShow
		{
			get { return mHidePreviousPopupOnShow ?? Popup.HidePreviousPopupOnShow; }
			set { mHidePreviousPopupOnShow = value; }
		}

		/// <summary>
		/// The popups' priorities, each kept in the part file of the feature its popup belongs to.
		/// </summary>
		public static partial class Priorities
		{
		}
	}
}
