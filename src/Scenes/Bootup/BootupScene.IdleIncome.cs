using System;
using MelleVel.Scenes.Game.Controllers;
using MelleVel.Scenes.Game.Popups.DailyDouble;
using MelleVel.Scenes.Game.Popups.IdleIncome;
using MelleVel.Scenes.Game.Popups.NeedMoreGems;
using MelleVel.Scenes.Game.Popups.VideoError;
using MelleVel.State;
using UnityEngine;

namespace MelleVel.Scenes.Bootup
{
	public partial class BootupScene
	{
		protected DateTime PausedAt;

		/// <summary>
		/// The idle income part of the scene: coin flights, the field's plots, the idle income, need-more-gems, daily
		/// double and video error popups, the idle income HUD controller; then the time away since the last
		/// save becomes the location's idle time.
		/// </summary>
		protected void AddIdleIncome()
		{
			GameScene.ControllerSettings.FlyingCoinController = Container.InstantiateComponent<FlyingCoinController>(NewChild("FlyingCoins", GameScene.transform, true));
			for (int Index = 0; Index < 9; Index++)
			{
				GameScene.Plots.Add(NewChild("Plot" + Index, GameScene.transform, true).transform);
				GameScene.Plots[Index].position = new Vector3(Index % 3 - 1, 1 - Index / 3, 0);
			}

			PopupManager.IdleIncome = AddPopup<IdleIncomePopup>();
			PopupManager.NeedMoreGemsPopup = AddPopup<NeedMoreGemsPopup>();
			PopupManager.DailyDoublePopup = AddPopup<DailyDoublePopup>();
			PopupManager.DailyDoublePopup.ContainerTooltip.SetActive(false);
			PopupManager.VideoErrorPopup = AddPopup<VideoErrorPopup>();
			IdleIncomeButtonController IdleIncomeButton = AddHud<IdleIncomeButtonController>();
			IdleIncomeButton.GameInterfaceComponent = AddGameplayVisibility(IdleIncomeButton);

			PlayerStateManager StateManager = Container.Resolve<PlayerStateManager>();
			StateManager.StartIdleTime(StateManager.StateMeta.LastSaveTime, IdleIncomeReason.Bootup);
		}

		/// <summary>
		/// Unity calls it when the game goes to the background (true) and comes back (false): the state is saved
		/// on pause, and on return the time since that save becomes the location's idle time.
		/// </summary>
		public void OnApplicationPause(bool Paused)
		{
			if (GameScene == null)
			{
				return;
			}

			PlayerStateManager StateManager = Container.Resolve<PlayerStateManager>();
			if (Paused)
			{
				Save();
				PausedAt = StateManager.StateMeta.LastSaveTime;
			}
			else
			{
				StateManager.StartIdleTime(PausedAt, IdleIncomeReason.Resume);
			}
			StateManager.ShowResumeLoader.Value = Paused;
		}
	}
}
