/*
 * Serializes the message as a JSON string, so hola is sent as "hola" with quotes, in UTF-8 as
 * application/json.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace BridaRia.Helpers
{
    public static class JsonContent
    {
        public static HttpContent instance(string message)
        {
            return new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json");
        }
    }
}
