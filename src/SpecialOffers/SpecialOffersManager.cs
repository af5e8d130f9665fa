using System;
using System.Collections;
using System.Linq;
using MelleVel.Persisting.Base;
using MelleVel.Settings;
using MelleVel.State;
using UnityEngine;
using Zenject;

namespace MelleVel.SpecialOffers
{
	/// <summary>
	/// The active offer is the first offer in the settings the player qualifies for: enough plots
	/// unlocked and time left. While one is active its time left counts down each second of game
	/// time and is kept; when it runs out the next qualifying offer, or none, becomes active.
	/// </summary>
	public class SpecialOffersManager : BasePersistingSubManager
	{
		public ReactiveSpecialOffer ActiveSpecialOffer { get; } = new ReactiveSpecialOffer();

		protected GameSettingsManager GameSettingsManager;
		protected PlayerStateManager PlayerStateManager;

		public override void OnGameStarted()
		{
			base.OnGameStarted();
			Refresh();
			StartCoroutine(CountDown());
		}

		public void Refresh()
		{
			ActiveSpecialOffer.Value = GameSettingsManager.Setting.SpecialOffers.FirstOrDefault(IsQualified);
		}

		public bool IsQualified(SpecialOffer offer)
		{
			return offer.OfferTimeLeftInternal > 0
				&& PlayerStateManager.State.Plots.Count(plot => plot.IsUnlockedAndAssigned()) >= offer.ShowAfterPlot;
		}

		protected IEnumerator CountDown()
		{
			while (true)
			{
				yield return new WaitForSeconds(1f);
				if (ActiveSpecialOffer.HasValidValue)
				{
					SpecialOffer offer = ActiveSpecialOffer.Value;
					offer.OfferTimeLeftInternal = Math.Max(0f, offer.OfferTimeLeft.Value - 1f);
					offer.OfferTimeLeft.Value = offer.OfferTimeLeftInternal;
					if (offer.OfferTimeLeftInternal <= 0)
					{
						Refresh();
					}
				}
			}
		}

		[Inject]
		public void Construct(GameSettingsManager gameSettingsManager, PlayerStateManager playerStateManager)
		{
			GameSettingsManager = gameSettingsManager;
			PlayerStateManager = playerStateManager;
		}
	}
}
