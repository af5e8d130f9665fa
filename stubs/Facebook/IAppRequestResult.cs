// Stands in for Facebook.Unity (the Facebook SDK): the result of an app request.
namespace Facebook.Unity
{
	public interface IAppRequestResult
	{
	}
}
