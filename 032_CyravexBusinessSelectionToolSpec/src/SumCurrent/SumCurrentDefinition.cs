/*
 * Reads an article's maximum sum-current table from a product property that holds JSON, then looks
 * up the allowed current for an orientation and an ambient temperature. ForMlfb and Parse return
 * one shared empty instance when the property is null or the JSON fails to parse, and IsValid
 * tests for that instance by reference. The lookup falls back to zero amperes when nothing
 * matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Services;
using static Cyravex.Shared.Units.Unit;

namespace Cyravex.Business.SelectionTool.Specific.SumCurrent
{
    internal class SumCurrentDefinition
    {
        private static readonly SumCurrentDefinition NullDefinition = new SumCurrentDefinition(new Definition[0]);
        private readonly Definition[] _definitions;

        private SumCurrentDefinition(Definition[] definitions)
        {
            _definitions = definitions;
        }

        private class Definition
        {
            [JsonPropertyName("orientation")]
            public string Orientation { get; set; }

            [JsonPropertyName("ranges")]
            public List<Range> Ranges { get; set; }
        }

        private class Range
        {
            [JsonPropertyName("max")]
            public double Max { get; set; }

            [JsonPropertyName("value")]
            public double Value { get; set; }

            [JsonIgnore]
            public ValueWithUnit Current => Value.As(Ampere);

            [JsonIgnore]
            public ValueWithUnit MaxTemperature => Max.As(DegreeCentiGrade);
        }

        public bool IsValid => this != NullDefinition;

        public static SumCurrentDefinition ForMlfb(IProductService productService, string mlfb)
        {
            var maxSumCurrentData = productService.GetArticlePropertyValue(mlfb, "MaxSumCurrentDefinition");
            if (!maxSumCurrentData.IsNull)
            {
                return Parse(maxSumCurrentData);
            }

            return NullDefinition;
        }

        public ValueWithUnit GetMaxSumCurrent(string orientation, ValueWithUnit maxTemperature)
        {
            var definition = _definitions.FirstOrDefault(d => d.Orientation == orientation);

            if (definition == null)
            {
                return 0.As(Ampere);
            }

            // Ranges are searched in listed order for the first whose max temperature is at least
            // the given one, so the result depends on that order. With ranges (max 40, value 10)
            // and (max 60, value 6), a temperature of 50 °C skips the first and returns 6 A, while
            // 70 °C matches none and returns 0 A.
            var range = definition.Ranges.FirstOrDefault(d => d.MaxTemperature >= maxTemperature);
            if (range != null)
            {
                return range.Current;
            }

            return 0.As(Ampere);
        }

        private static SumCurrentDefinition Parse(ValueWithUnit data)
        {
            try
            {
                // Any deserialization error is caught and mapped to the empty instance, so callers
                // see a bad table the same way as a missing one.
                return new SumCurrentDefinition(JsonSerializer.Deserialize<Definition[]>(data.AsString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            catch
            {
                return NullDefinition;
            }
        }
    }
}
