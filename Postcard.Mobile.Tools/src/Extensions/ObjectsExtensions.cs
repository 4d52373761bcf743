using Newtonsoft.Json;

namespace Postcard.Mobile.Tools.Extensions
{
    public static class ObjectsExtensions
    {
        /// <summary>
        /// Serializes the object to JSON; null gives null, so callers can clear a stored value.
        /// </summary>
        public static string ToJson(this object obj)
        {
            return obj == null ? null : JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Deserializes JSON into T; null gives default(T), the counterpart of ToJson(null).
        /// </summary>
        public static T ToObject<T>(this string json)
        {
            return json == null ? default : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
