// Stand-in for FullSerializer, the JSON library that the game takes into Unity; no package registry serves it.
// It holds only the members that DataImport.JsonImport calls, and hands the parsing and the filling of
// public fields on to System.Text.Json: numbers go into enum fields, keys without a field are passed over.
using System.Text.Json;

namespace FullSerializer
{
    public class fsData
    {
        internal readonly JsonElement Element;

        internal fsData(JsonElement element)
        {
            Element = element;
        }
    }

    public static class fsJsonParser
    {
        public static fsData Parse(string input)
        {
            using (var document = JsonDocument.Parse(input))
            {
                return new fsData(document.RootElement.Clone());
            }
        }
    }

    public class fsSerializer
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Returns nothing and lets bad input throw, unlike FullSerializer, which returns an
        /// fsResult.
        /// </summary>
        public void TryDeserialize<T>(fsData data, ref T instance)
        {
            instance = data.Element.Deserialize<T>(Options);
        }
    }
}
