using MelleVel.Localization;
using MelleVel.State;
using Newtonsoft.Json;
using System;
using UnityEngine;
using Zenject;

namespace MelleVel.Settings.Elements.Cards.Base
{
	/// <summary>
	/// One upgrade card read from the settings JSON. Cards that need the player's state get it
	/// injected (DiContainer.Inject) before use.
	/// </summary>
	public abstract class BaseCardSetting
	{
		[NonSerialized]
		[Inject]
		[JsonIgnore]
		protected PlayerStateManager	PlayerStateManager;

		[JsonProperty("title")]		public string			Title		{ get; set; }
		[JsonProperty("text")]		public string			Text		{ get; set; }
		[JsonProperty("icon")]		public string			Icon		{ get; set; }

		[JsonIgnore] public abstract CardTypes		CardType			{ get; }
		[JsonIgnore] public abstract CurrencyTypes	CurrencyType		{ get; }

		/// <summary>
		/// Loaded from Resources by Icon on each read; null when there is no such sprite.
		/// </summary>
		[JsonIgnore] public virtual Sprite	IconSprite						{ get { return Resources.Load<Sprite>(Icon); } }

		[JsonIgnore] public virtual LocalizedTextParameters LocalizedDescription
		{
			get { return Text; }
		}
	}
}
