using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace MelleVel.Utils
{
	/// <summary>
	/// The game's JSON reading and writing: camel-case names (dictionary keys kept as they are),
	/// enums as their names, reactive properties as their plain values.
	/// </summary>
	public static class ObjectUtil
	{
		public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
		{
			ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
			Converters = { new StringEnumConverter(), new ReactivePropertyConverter() },
			Formatting = Formatting.Indented,
		};

		public static T Deserialize<T>(this string json)
		{
			return JsonConvert.DeserializeObject<T>(json, JsonSettings);
		}

		public static string Serialize(this object value)
		{
			return JsonConvert.SerializeObject(value, JsonSettings);
		}

		/// <summary>
		/// Reads the text asset of that name from the Resources folder.
		/// </summary>
		public static T DeserializeFromResource<T>(string resourceName)
		{
			return Resources.Load<TextAsset>(resourceName).text.Deserialize<T>();
		}
	}
}
