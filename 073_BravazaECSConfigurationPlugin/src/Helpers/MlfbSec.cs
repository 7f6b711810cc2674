/*
 * Holds one entry of a JSON array of order number, manufacturer and article text. ParseMlfbSec
 * returns null for null input or malformed JSON. The lowercase property names must match the JSON
 * keys exactly, because System.Text.Json compares names case-sensitively by default.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Bravaza.ECS.ConfigurationPlugin.Helpers
{
    public class MlfbSec
    {
        public string mlfb { get; set; }
        public string manufacturer { get; set; }
        public string articleText { get; set; }

        public static IList<MlfbSec> ParseMlfbSec(string jsonString)
        {
            if ( jsonString == null )
            {
                return null;
            }

            try
            {
                var a = JsonSerializer.Deserialize<List<MlfbSec>>(jsonString);
                return a;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
