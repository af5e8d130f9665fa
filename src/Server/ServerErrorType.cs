/*
 * The three server error kinds, with NotReachable first at value 0.
 */
namespace MelleVel.Server
{
	public enum ServerErrorType
	{
		NotReachable,
		ServerHandled,
		ServerCrashed,
	}
}
