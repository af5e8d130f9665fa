/*
 * Describes the server settings shipped as the ServerConfiguration text resource and read with
 * Json.NET. It declares nested types for links, Firebase, AWS and bucket settings. Instance loads
 * and parses the resource on first access and keeps the result in a static field for every later
 * access.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace MelleVel.Server.Serializable
{
    public class ServerConfiguration
    {
		public class ServerConfigurationCloudFrontStage
		{
			[JsonProperty("Production")]
			public string Production;
			
			[JsonProperty("Development")]
			public string Development;
		}

		public class ServerConfigurationLinks
		{
			[JsonProperty("Builds")]
			public string Builds;
			
			[JsonProperty("Assets")]
			public string Assets;
			
			[JsonProperty("NativeAds")]
			public string NativeAds;

			[JsonProperty("Tips")]
			public ServerConfigurationCloudFrontStage Tips;

			[JsonProperty("News")]
			public ServerConfigurationCloudFrontStage News;
		}

		public class ServerConfigurationFirebase
		{
			[JsonProperty("DomainUriPrefix")]
			public string DomainUriPrefix;

			[JsonProperty("Link")]
			public string Link;
			
			[JsonProperty("AndroidMinPackageVersionCode")]
			public string AndroidMinPackageVersionCode;
		}

		public class ServerConfigurationAWS
		{
			[JsonProperty("Region")]
			public string Region;

			[JsonProperty("AccessKey")]
			public string AccessKey;
			    
			[JsonProperty("SecretKey")]
			public string SecretKey;
		}


	    public class ServerConfigurationBuckets
	    {
		    [JsonProperty("Builds")]
		    public string Builds;
	    }

        [JsonProperty("BundleID")]
        public string BundleID;
        
        [JsonProperty("AppStoreID")]
        public string AppStoreID;

        /// <summary>
        /// Although protected, this is still filled from JSON, because Json.NET reads properties
        /// that carry JsonProperty whatever their access.
        /// </summary>
        [JsonProperty("ProductionUrl")]
        protected string ProductionUrl { get; set; }

        [JsonProperty("DevelopmentUrl")]
        protected string DevelopmentUrl { get; set; }

		[JsonProperty("Sugar")]
        public string Sugar { get; set; }
        
		/// <summary>
		/// Excluded from JSON; it always yields the value read for ProductionUrl.
		/// </summary>
		[JsonIgnore]
		public string Url
        {
	        get
	        {
		        return ProductionUrl;
	        }
        }

        [JsonProperty("Firebase")]
        public ServerConfigurationFirebase Firebase { get; set; }

		[JsonProperty("Links")]
		public ServerConfigurationLinks Links { get; set; }

		private static ServerConfiguration mInstance;

        public static ServerConfiguration Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // Resources.Load returns null when no text asset of that name exists, and
                    // reading text from null then throws.
                    TextAsset asset = Resources.Load<TextAsset> ("ServerConfiguration");
                    // If the JSON text is the literal null, mInstance stays null and the load
                    // repeats on the next access.
                    mInstance = JsonConvert.DeserializeObject<ServerConfiguration> (asset.text);
                }
                return mInstance;
            }
        }
    }
}
