/*
 * Boot step that backs up the local save to the server or, when that save is empty, asks the
 * server to recover it. StartLoader reads the backup payload. A new install finishes at once. An
 * empty payload sends a RecoverFromDataLoss call and a Data Loss event. Otherwise the payload is
 * uploaded with DataSave under the file name Backup. Both server paths also start ReportProgress,
 * and RequestCompleted is reached from whichever server callback or 15-second timeout fires first.
 */
using System;
using UnityEngine;
using Zenject;
using System.Collections;
using System.Collections.Generic;
using MelleVel.Extensions;
using MelleVel.Server;
using MelleVel.State;
using MelleVel.Scenes.Game.Elements.Doopers;
using MelleVel.Server.Endpoints.Player;
using MelleVel.Persisting;
using MelleVel.Scenes.Bootup.Loaders.Base;
using MelleVel.Server.Endpoints.Player.Response;
using System.IO;
using MelleVel.SpecialOffers;

namespace MelleVel.Scenes.Bootup.Loaders
{
	public class BackupUserDataLoader : BaseLoader
	{
		/// <summary>
		/// Set only when recovery returns at least one gift item; the same gift is also stored in
		/// StateMeta.CacheGift.
		/// </summary>
		public static AdminGift DataLossAdminGift;

		protected PlayerStateManager PlayerStateManager;
		protected ServerManager ServerManager;
		protected AnalyticsManager AnalyticsManager;

		public override float Weight { get { return 0.125f; } }

		public override void StartLoader()
		{
			LoadDataForBackupResult BackupLoaded = PlayerStateManager.PlayerStateSaveManager.PlayerStateIOManager.LoadDataForBackup();

			if (PlayerStateManager.IsNewInstall == false)
			{
				if (string.IsNullOrEmpty(BackupLoaded.PlayerData) == true)
				{
					ServerManager
						.Create<RecoverFromDataLoss, RecoverFromDataLossResponse>()
						.Call(RecoverFromDataLoss_Success, RecoverFromDataLoss_Failed);

					AnalyticsManager.SendEvent("Data Loss", new Dictionary<string, object>()
					{
						{"PlayerIdFromPrefs", PlayerStateManager.StateMeta.CachedPlayerID}
					});

					// TimeOut
					StartCoroutine("ReportProgress");
				}
				else
				{
					ServerManager
						.Create<DataSave, DataSaveResponse>()
						.UseGameData(BackupLoaded.PlayerData)
						.UseFileName("Backup")
						.Call((Request, Response) =>
						{
							// The lambda carries the loaded result so DataSaved_Success can add
							// the server response to its log.
							DataSaved_Success(Request, Response, BackupLoaded);
						}, DataSavedFailed);

					// TimeOut
					StartCoroutine("ReportProgress");
				}
			}
			else
			{
				// DO NOT BACKUP, progress completed, because it's new install
				RequestCompleted();
			}
		}

		private void RecoverFromDataLoss_Success(RecoverFromDataLoss Request, RecoverFromDataLossResponse Response)
		{
			// Recovery counts as a success only when the server returns a gift with at least one
			// item. Anything else goes to the failure handler with a locally built 404, so the
			// Fail event is still sent.
			if(Response.GiftFromAdmin != null && Response.GiftFromAdmin.Gifts != null && Response.GiftFromAdmin.Gifts.Length > 0)
			{
				AdminGift RecoveredGift = Response.GiftFromAdmin;
				Dictionary<string, object> ServerData = new Dictionary<string, object>();
				ServerData.Add("ServerResponse", Response.ResponseContent);
				DataLossAdminGift = Response.GiftFromAdmin;
				PlayerStateManager.StateMeta.CacheGift = Response.GiftFromAdmin;
				// Each gift item adds its count under an analytics key named for its type. Seed is
				// logged as Cash, and types not listed are left out.
				foreach (AdminGiftItem Gift in RecoveredGift.Gifts)
				{
					switch (Gift.Type)
					{
						case Scenes.Game.Popups.Gift.GiftType.Jar:
							ServerData.Add("Jars", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.GoldJar:
							ServerData.Add("GoldJar", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.Coin:
							ServerData.Add("Coins", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.Gem:
							ServerData.Add("Gems", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.Level:
							ServerData.Add("Level", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.Season:
							ServerData.Add("Season", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.GemProfitMultiplier:
							ServerData.Add("GemProfitMultiplier", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.Seed:
							ServerData.Add("Cash", Gift.Count);
							break;
						case Scenes.Game.Popups.Gift.GiftType.TimeSpent:
							ServerData.Add("TimeSpent", Gift.Count);
							break;
					}
				}

				AnalyticsManager.SendEvent("Data Loss Recover Success", ServerData);
				RequestCompleted();
			}
			else
			{
				RecoverFromDataLoss_Failed(new ServerError() { ErrorCode = 404, ErrorMessage = "No Data Found" });
			}
		}

	    private void RecoverFromDataLoss_Failed(ServerError Error)
		{
			AnalyticsManager.SendEvent("Data Loss Recover Fail", new Dictionary<string, object>()
			{
				{"ErrorType", Error.ErrorType},
				{"ErrorCode", Error.ErrorCode},
				{"ErrorMessage", Error.ErrorMessage}
			});

			RequestCompleted();
		}

		private void DataSaved_Success(DataSave Request, DataSaveResponse Response, LoadDataForBackupResult LoadDataResult)
		{
			LoadDataResult.Log.Add("ServerResponse", Response.ResponseContent);
			AnalyticsManager.SendEvent("Backup", LoadDataResult.Log);

			// The save is marked as backed up only after the server accepted it; a failed upload
			// leaves the flag unchanged and sends no event.
			PlayerStateManager.StateMeta.IsDataBackup = true;

			RequestCompleted();
		}

		private void DataSavedFailed(ServerError Error)
		{
			RequestCompleted();
		}

		protected IEnumerator ReportProgress()
		{
			// Progress is the elapsed share of an assumed 15 seconds, clamped to 0..1. After 7.5 s
			// it reports 0.5, and at 15 s it completes the loader even if no server reply came.
			float TimeAssumed = 15f;
			float TimePassed = 0f;
			while (true)
			{
				yield return new WaitForEndOfFrame();
				TimePassed += Time.deltaTime;
				TriggerProgress(Mathf.Clamp(TimePassed / TimeAssumed, 0f, 1f));

				if(TimePassed >= TimeAssumed)
				{
					RequestCompleted();
					yield break;
				}
			}
		}

		public void RequestCompleted()
		{
			// Unity's overloaded equality makes this true once the component is destroyed, so a
			// callback arriving after that does nothing.
			if(this == null)
			{
				return;
			}

			// Stopping by name works because StartLoader started the coroutine under the same
			// name.
			StopCoroutine("ReportProgress");
			TriggerComplete();
			OnCompleteCallBack = null;
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager, ServerManager serverManager, AnalyticsManager analyticsManager)
		{
			PlayerStateManager = playerStateManager;
			ServerManager = serverManager;
			AnalyticsManager = analyticsManager;
		}
	}
}
