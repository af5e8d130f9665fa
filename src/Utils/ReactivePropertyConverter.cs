using System;
using Newtonsoft.Json;
using UniRx;

namespace MelleVel.Utils
{
	/// <summary>
	/// Saves a ReactiveProperty (or a class derived from one) as its value alone and reads it back
	/// into the existing property, so its subscribers stay.
	/// </summary>
	public class ReactivePropertyConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return ValueType(objectType) != null;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			object property = existingValue ?? Activator.CreateInstance(objectType);
			objectType.GetProperty("Value").SetValue(property, serializer.Deserialize(reader, ValueType(objectType)));
			return property;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value.GetType().GetProperty("Value").GetValue(value));
		}

		private static Type ValueType(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ReactiveProperty<>))
				{
					return type.GetGenericArguments()[0];
				}
			}
			return null;
		}
	}
}
