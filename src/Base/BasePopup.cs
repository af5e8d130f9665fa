using System;
using MelleVel.Extensions;
using MelleVel.Scenes.Game.Popups;
using MelleVel.State;
using UniRx;
using UnityEngine;
using Zenject;

namespace MelleVel.Base
{
	/// <summary>
	/// Base of the game's popups. Show asks the popup manager, which shows it now or queues it;
	/// hiding tells the manager, which brings back what waited.
	/// </summary>
	public partial class BasePopup : MonoBehaviour
	{
		[Inject]
		protected GamePopupManager Manager;

		protected Action<BasePopup> ManualHideCallBack;
		protected Action<BasePopup> GeneralHideCallBack;

		/// <summary>
		/// While false the player's close does nothing (e.g. while an ad plays).
		/// </summary>
		protected BoolReactiveProperty IsManualHideTriggerAllowed = new BoolReactiveProperty(true);

		#region Popup options

		public virtual int Priority { get { return 0; } }

		public virtual bool HidePreviousPopupOnShow { get { return false; } }

		public virtual bool IsAutoHideTriggerAllowed { get { return true; } }

		public virtual InventoryFlag HasInventory { get { return InventoryFlag.None; } }

		/// <summary>
		/// The location whose inventory is shown; null for the current one.
		/// </summary>
		public virtual GrowLocationState InventoryState { get { return null; } }

		public virtual bool IsAllowedClose { get { return true; } }

		public virtual bool SwitchInterface { get { return false; } }

		#endregion

		public bool IsActiveInHierarchy { get { return gameObject.activeInHierarchy; } }

		#region Show

		/// <summary>
		/// Waits while a popup of equal or higher priority is open, unless forced.
		/// </summary>
		public void Show(bool force = false)
		{
			Show(GenerateTrigger(force));
		}

		public void Show(PopupTrigger trigger)
		{
			if (trigger.Popup == null)
			{
				trigger.Popup = this;
			}

			if (Manager == null)
			{
				trigger.Setup();
				gameObject.SetActive(true);
				return;
			}

			Manager.Show(trigger);
		}

		protected PopupTrigger GenerateTrigger(bool force)
		{
			return new PopupTrigger { Popup = this, Force = force, DelayedExecution = true };
		}

		#endregion

		#region Hide

		/// <summary>
		/// The close button: closes unless the popup forbids it just now.
		/// </summary>
		public void Close_Clicked()
		{
			if (IsAllowedClose && IsManualHideTriggerAllowed.Value)
			{
				ManualHide();
			}
		}

		/// <summary>
		/// Closed by the player: hides, then runs the manual and the general hide callbacks.
		/// </summary>
		public virtual void ManualHide()
		{
			DOHide();
			ManualHideCallBack.Trigger(this);
			GeneralHideCallBack.Trigger(this);
		}

		/// <summary>
		/// Closed by the game: hides, then runs the general hide callback.
		/// </summary>
		public void AutoHide()
		{
			DOHide();
			GeneralHideCallBack.Trigger(this);
		}

		protected virtual void DOHide()
		{
			gameObject.SetActive(false);
			if (Manager != null)
			{
				Manager.PopupHidden(this);
			}
		}

		public virtual void OnDisable()
		{
		}

		#endregion

		#region Callbacks

		public virtual T ReleaseCallBack<T>() where T : BasePopup
		{
			ManualHideCallBack = null;
			GeneralHideCallBack = null;
			return (T)this;
		}

		public T SetGeneralHideCallBack<T>(Action<BasePopup> callBack) where T : BasePopup
		{
			GeneralHideCallBack = callBack;
			return (T)this;
		}

		#endregion
	}
}
