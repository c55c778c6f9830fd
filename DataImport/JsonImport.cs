/*
 * Parses a JSON string with FullSerializer and fills a freshly constructed T from it.
 */
using FullSerializer;

namespace DataImport
{
    public static class JsonImport
    {
        public static T Import<T>(string json) where T : new()
        {
            var output = new T();

            var serializer = new fsSerializer();
            var data = fsJsonParser.Parse(json);
            serializer.TryDeserialize(data, ref output);
            return output;
        }
    }
}
