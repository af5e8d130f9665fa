using MelleVel.DataTypes;
using System.Collections.Generic;
using UniRx;

namespace MelleVel.State
{
	public partial class PlayerState
	{
		public ReactiveProperty<Currency> Gems { get; set; } = new ReactiveProperty<Currency>(new Currency());

		/// <summary>
		/// Values kept for single features under their own key (e.g. "DailyDoubleLastUsed"), as JSON text.
		/// </summary>
		public Dictionary<string, string> CustomData { get; set; } = new Dictionary<string, string>();

		/// <summary>
		/// The tutorial step reached; null before the tutorial started.
		/// </summary>
		public int? TutorialStep { get; set; }
	}
}
