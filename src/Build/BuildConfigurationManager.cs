using MelleVel.Server.Serializable;

namespace MelleVel.Build
{
	public static class BuildConfigurationManager
	{
		/// <summary>
		/// The build's configuration from the BuildScheme resource.
		/// </summary>
		public static BuildConfiguration BuildConfiguration
		{
			get
			{
				return BuildConfiguration.GetBuiltinConfiguration();
			}
		}
	}
}
