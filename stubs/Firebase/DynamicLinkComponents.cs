// Stands in for Firebase Dynamic Links' DynamicLinkComponents: the long link is built here, nothing is sent.
using System;

namespace Firebase.DynamicLinks
{
	public class DynamicLinkComponents
	{
		private readonly Uri Link;
		private readonly string DomainUriPrefix;

		public DynamicLinkComponents(Uri link, string domainUriPrefix)
		{
			Link = link;
			DomainUriPrefix = domainUriPrefix;
		}

		public Uri LongDynamicLink
		{
			get
			{
				return new Uri(DomainUriPrefix.TrimEnd('/') + "/?link=" + Uri.EscapeDataString(Link.ToString()));
			}
		}
	}
}
