using System;
using Newtonsoft.Json;

namespace MelleVel.Settings.Elements.Serialization
{
    /// <summary>
    /// Reads by creating the object and filling it through Populate, which fills that instance
    /// directly instead of coming back to this converter.
    /// </summary>
    public class DailyGoalSettingConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Newtonsoft never calls WriteJson and writes the object with its
        /// default contract.
        /// </summary>
        public override bool CanWrite { get { return false; } }

        //
        // Summary:
        //     Determines whether this instance can convert the specified object type.
        //
        // Parameters:
        //   objectType:
        //     Type of the object.
        //
        // Returns:
        //     true if this instance can convert the specified object type; otherwise, false.
        public override bool CanConvert(Type objectType)
        {
            return (typeof(DailyGoalSetting).IsAssignableFrom(objectType));
        }

        //
        // Summary:
        //     Reads the JSON representation of the object.
        //
        // Parameters:
        //   reader:
        //     The Newtonsoft.Json.JsonReader to read from.
        //
        //   objectType:
        //     Type of the object.
        //
        //   existingValue:
        //     The existing value of object being read.
        //
        //   serializer:
        //     The calling serializer.
        //
        // Returns:
        //     The object value.
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Needs a public parameterless constructor. Properties missing from the JSON keep
            // their defaults.
            Object obj = Activator.CreateInstance(objectType);
            serializer.Populate(reader, obj);
            return obj;

        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
