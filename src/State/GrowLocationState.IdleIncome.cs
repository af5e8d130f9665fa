using System.Linq;
using MelleVel.DataTypes;
using Newtonsoft.Json;
using UniRx;

namespace MelleVel.State
{
	public partial class GrowLocationState
	{
		/// <summary>
		/// The location's coins.
		/// </summary>
		public ReactiveProperty<Currency> Money { get; set; } = new ReactiveProperty<Currency>(new Currency());

		/// <summary>
		/// Unopened jars.
		/// </summary>
		public int Jars { get; set; }

		/// <summary>
		/// Seconds the player was away, set at start and on resume; the idle income button controller offers
		/// them and sets it back to 0. Not saved.
		/// </summary>
		[JsonIgnore]
		public ReactiveProperty<double> IdleTime { get; } = new ReactiveProperty<double>(0);

		/// <summary>
		/// Plots that produce on their own, also while the player is away.
		/// </summary>
		[JsonIgnore]
		public int PlotsAutomated
		{
			get { return Plots.Count(p => p.AutoProduce && p.IsUnlockedAndAssigned()); }
		}
	}
}
