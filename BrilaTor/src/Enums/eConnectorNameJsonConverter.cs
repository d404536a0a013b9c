using System;
using System.Reflection;
using Newtonsoft.Json;

namespace BrilaTor.Enums
{
    /// <summary>
    /// Writes a connector name as its name, as an enum is written in a file, and reads it back as
    /// the same value of the declared kind.
    /// </summary>
    public class eConnectorNameJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(eConnectorName).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value?.ToString());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string name = reader.Value?.ToString();
            if (name == null)
            {
                return null;
            }

            // The names of the three kinds differ, so a name alone tells its kind.
            foreach (Type kind in new[] { typeof(eConnectorPhysical), typeof(eConnectorLogical), typeof(eConnectorServo) })
            {
                FieldInfo field = kind.GetField(name, BindingFlags.Public | BindingFlags.Static);
                if (field != null && objectType.IsAssignableFrom(kind))
                {
                    return field.GetValue(null);
                }
            }

            return objectType.IsAssignableFrom(typeof(eConnectorPhysical)) && int.TryParse(name, out int number) ? (eConnectorPhysical)number : null;
        }
    }
}
