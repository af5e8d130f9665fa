using System;
using System.Globalization;
using Newtonsoft.Json;

namespace MelleVel.DataTypes
{
	/// <summary>
	/// Writes a Currency as a JSON number; reads a number or a text such as "1.5K".
	/// </summary>
	public class CurrencyConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(Currency);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			switch (reader.TokenType)
			{
				case JsonToken.Null:
					return null;
				case JsonToken.String:
					return Currency.Parse((string)reader.Value);
				default:
					return new Currency(Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
			}
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue(((Currency)value).ToDouble());
		}
	}
}
