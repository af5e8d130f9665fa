/*
 * Wildcard response to StateSave; its Process does nothing with the reply.
 */
using MelleVel.Server.Endpoints.Base.Wildcard;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class StateSaveResponse : BaseWildcardEndpointResponse<StateSave, StateSaveResponse>
	{
		public override void Process(StateSave Request)
		{
		}
	}
}
