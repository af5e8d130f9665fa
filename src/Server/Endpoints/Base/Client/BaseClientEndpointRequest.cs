/*
 * Client requests use the subclass's Url as their path and get GoalTournamentManager and
 * TimeManager by injection. Timestamp reads TimeManager.Time, so it works only after injection.
 */
using MelleVel.GameTime;
using MelleVel.GoalTournament;
using Zenject;

namespace MelleVel.Server.Endpoints.Base.Client
{
	public abstract class BaseClientEndpointRequest<TReq, TResp> : BaseEndpointRequest<TReq, TResp>
		where TReq : BaseClientEndpointRequest<TReq, TResp>
		where TResp : BaseClientEndpointResponse<TReq, TResp>, new()
	{
		[Inject]
		protected GoalTournamentManager GoalTournamentManager;
		[Inject]
		protected TimeManager TimeManager;

		public abstract string Url { get; }

		protected override string RequestPath
		{
			get
			{
				return Url;
			}
		}

		protected long Timestamp
		{
			get
			{
				return TimeManager.Time;
			}
		}

		protected void AddToRequest(string key, string value)
		{
			Data[key] = value;
		}
	}
}
