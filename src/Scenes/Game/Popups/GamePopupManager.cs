using System.Collections.Generic;
using System.Linq;
using MelleVel.Base;
using MelleVel.Scenes.Game.Popups.Crates;
using MelleVel.Scenes.Game.Popups.DailyGoal;
using UnityEngine;

namespace MelleVel.Scenes.Game.Popups
{
	/// <summary>
	/// Holds the game's popups and decides when each shows. A popup shows at once unless its
	/// trigger is delayed and an open popup has the same or a higher priority; then it waits, and
	/// waiting popups show when the open ones close, highest priority first (forcing adds 1000). A
	/// popup that hides the previous one hides the popup under it until it closes.
	/// </summary>
	public partial class GamePopupManager : MonoBehaviour
	{
		public DailyGoalPopup DailyGoalPopup;
		public CrateOpenPopup CrateOpenPopup;

		/// <summary>
		/// The open popups' triggers, the top one last.
		/// </summary>
		protected readonly List<IPopupTrigger> Open = new List<IPopupTrigger>();

		protected readonly List<IPopupTrigger> Waiting = new List<IPopupTrigger>();

		public BasePopup TopPopup { get { return Open.Count == 0 ? null : Open[Open.Count - 1].Popup; } }

		/// <summary>
		/// A popup already open or waiting is not asked twice.
		/// </summary>
		public void Show(IPopupTrigger trigger)
		{
			if (Open.Concat(Waiting).Any(t => t.Popup == trigger.Popup))
			{
				return;
			}

			if (MustWait(trigger))
			{
				Waiting.Add(trigger);
				return;
			}

			ShowNow(trigger);
		}

		/// <summary>
		/// Called by a popup that hid: the popup under it comes back, then the best waiting one
		/// gets its turn.
		/// </summary>
		public void PopupHidden(BasePopup popup)
		{
			Waiting.RemoveAll(t => t.Popup == popup);
			if (Open.RemoveAll(t => t.Popup == popup) == 0)
			{
				return;
			}

			if (Open.Count > 0 && Open[Open.Count - 1].QueuedHide)
			{
				Open[Open.Count - 1].QueuedHide = false;
				TopPopup.gameObject.SetActive(true);
			}

			IPopupTrigger next = Waiting.OrderByDescending(t => t.Priority).FirstOrDefault();
			if (next != null && !MustWait(next))
			{
				Waiting.Remove(next);
				ShowNow(next);
			}
		}

		protected bool MustWait(IPopupTrigger trigger)
		{
			bool delayed = trigger is PopupTrigger simple && simple.DelayedExecution;
			return delayed && Open.Count > 0 && trigger.Priority <= Open[Open.Count - 1].Priority;
		}

		protected void ShowNow(IPopupTrigger trigger)
		{
			if (Open.Count > 0 && trigger.HidePreviousPopupOnShow)
			{
				Open[Open.Count - 1].QueuedHide = true;
				TopPopup.gameObject.SetActive(false);
			}

			Open.Add(trigger);
			trigger.Setup();
			trigger.Popup.gameObject.SetActive(true);
		}
	}
}
