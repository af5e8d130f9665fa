using System;
using System.Collections.Generic;
using System.Linq;
using MelleVel.DataTypes;
using MelleVel.Scenes.Game.Popups.IdleIncome;
using MelleVel.State.Helpers;
using MelleVel.Utils;
using UniRx;
using UnityEngine;

namespace MelleVel.State
{
	public partial class PlayerStateManager
	{
		/// <summary>
		/// True while the game is paused, false again once the resume is handled.
		/// </summary>
		public BoolReactiveProperty ShowResumeLoader { get; } = new BoolReactiveProperty(false);

		public bool IsConnectedToInternet
		{
			get { return InternetReachable.Value; }
		}

		/// <summary>
		/// What the location's plots produce in Seconds: the automated ones (the ones in OnlyPlots when given),
		/// also the others when IncludeManualPlots, cut to whole coins when RoundDown.
		/// </summary>
		public Currency PredictIncomeBySeconds(GrowLocationState LocationState, float Seconds, IEnumerable<PlotState> OnlyPlots, TimestepReason Reason, bool IncludeManualPlots, bool RoundDown)
		{
			double PerSecond = (OnlyPlots ?? LocationState.Plots)
				.Where(p => p.IsUnlockedAndAssigned() && (p.AutoProduce || IncludeManualPlots))
				.Sum(p => p.ProductionAmount.Value.ToDouble());
			double Income = PerSecond * Seconds;
			return RoundDown ? Math.Floor(Income) : Income;
		}

		/// <summary>
		/// Sets the current location's IdleTime to the seconds since Since (the last save) and credits what its
		/// automated plots produced meanwhile; the idle income popup then offers a bonus on top.
		/// </summary>
		public void StartIdleTime(DateTime Since, IdleIncomeReason Reason)
		{
			double Seconds = (DateTime.UtcNow - Since).TotalSeconds;
			if (IsNewInstall || Since == default(DateTime) || Seconds < 1)
			{
				return;
			}

			Debug.Log("Idle " + Reason + " " + Math.Round(Seconds) + " s");
			AddMoney(PredictIncomeBySeconds(CurrentLocationState, (float)Seconds, null, TimestepReason.Ticks, false, false), CurrentLocationState);
			CurrentLocationState.IdleTime.Value = Seconds;
		}

		public void AddMoney(Currency Amount, GrowLocationState LocationState)
		{
			LocationState.Money.Value += Amount;
		}

		public void AddJar()
		{
			CurrentLocationState.Jars++;
		}

		/// <summary>
		/// Takes the gems when the player has that many; false (and nothing taken) otherwise.
		/// </summary>
		public bool DeductGems(long Amount)
		{
			if (State.Gems.Value < Amount)
			{
				return false;
			}

			State.Gems.Value -= Amount;
			return true;
		}

		/// <summary>
		/// The value kept under Key, or T's default when there is none.
		/// </summary>
		public T GetCustomData<T>(string Key)
		{
			string Text;
			return State.CustomData.TryGetValue(Key, out Text) ? Text.Deserialize<T>() : default(T);
		}

		public void SetCustomData<T>(string Key, T Value)
		{
			State.CustomData[Key] = Value.Serialize();
		}
	}
}
