/*
 * Wraps a popup with a setup callback for a popup queue. Priority comes from the popup and is
 * raised by 1000 when Force is set, so a forced popup of priority 5 ranks 1005.
 */
using System;
using MelleVel.Extensions;

namespace MelleVel.Base
{
	public class PopupTrigger<T1> : IPopupTrigger
		where T1 : BasePopup
	{
		public T1 Popup { get; set; }
		public Action<T1> SetupCallBack { get; set; }
		public bool Force { get; set; }

		public int Priority
		{
			get
			{
				if (Force)
				{
					return Popup.Priority + 1000;
				}
				else
				{
					return Popup.Priority;
				}
			}
		}

		public bool HidePreviousPopupOnShow
		{
			get
			{
				return Popup.HidePreviousPopupOnShow;
			}
		}

		public bool QueuedHide { get; set; }

		BasePopup IPopupTrigger.Popup
		{
			get
			{
				return Popup;
			}
		}

		public void Setup()
		{
		    SetupCallBack.Trigger(Popup);
		}
	}
}
