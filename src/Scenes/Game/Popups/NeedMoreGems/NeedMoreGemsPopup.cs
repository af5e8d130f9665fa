/*
 * Tells the player they lack gems and offers to take them where more can be bought. Callers chain
 * ReleaseCallBack, the hide and accept setters, and Show. Accepting runs only the accept callback,
 * while any other close runs only the hide callbacks.
 */
namespace MelleVel.Scenes.Game.Popups.NeedMoreGems {
	using MelleVel.Base;
	using System;
	using UnityEngine;

	public class NeedMoreGemsPopup : BasePopup {

		public Action<BasePopup> AcceptCallBack;
		protected bool AcceptClicked;

		public override InventoryFlag HasInventory {
			get {
				return InventoryFlag.All;
			}
		}

		public override bool HidePreviousPopupOnShow {
			get {
				return false;
			}
		}

		public override bool SwitchInterface {
			get {
				return true;
			}
		}

		/// <summary>
		/// Clears the accept callback and the click flag along with the base callbacks, so a
		/// previous caller's accept cannot run on the next showing.
		/// </summary>
		public override T ReleaseCallBack<T>() {
			var Result = base.ReleaseCallBack<T>();
			AcceptCallBack = null;
			AcceptClicked = false;

			return Result;
		}

		/// <summary>
		/// Returns this instance cast to T, so the call can sit in the same fluent chain as the
		/// base setters.
		/// </summary>
		public T SetAcceptCallBack<T>(Action<BasePopup> callBack) where T : NeedMoreGemsPopup {
			AcceptCallBack = callBack;
			return (T)this;
		}

		public void TakeMeThere_Clicked() {
			// Set before ManualHide so that the hide callbacks are suppressed and only
			// AcceptCallBack runs.
			AcceptClicked = true;
			ManualHide();

			if(AcceptCallBack != null) {
				AcceptCallBack.Invoke(this);
			}
		}

		/// <summary>
		/// Always plays the hide animation. The manual and general hide callbacks fire only when
		/// the close did not come from accept.
		/// </summary>
		public override void ManualHide() {
			DOHide();

			if(!AcceptClicked) {
				if(ManualHideCallBack != null) {
					ManualHideCallBack.Invoke(this);
				}

				if(GeneralHideCallBack != null) {
					GeneralHideCallBack.Invoke(this);
				}
			}
		}
	}
}
