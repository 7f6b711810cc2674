/*
 * Serializes SubsystemType as the integers 0, 1 and 2 and reads them back. Any other value writes
 * nothing, and any other token is parsed as an integer and cast.
 */
using System;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class GroupTypeConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if ((SubsystemType)value == SubsystemType.Detection)
        {
            writer.WriteValue(0);
        }

        if ((SubsystemType)value == SubsystemType.Evaluation)
        {
            writer.WriteValue(1);
        }

        if ((SubsystemType)value == SubsystemType.Reaction)
        {
            writer.WriteValue(2);
        }
    }

    /// <summary>
    /// The token value is stringified, so both a JSON number 1 and a string "1" give Evaluation.
    /// </summary>
    public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        var nullValue = reader.Value!.ToString().ToLower();
        switch (nullValue)
        {
            case "0":
                return SubsystemType.Detection;

            case "1":
                return SubsystemType.Evaluation;

            case "2":
                return SubsystemType.Reaction;
        }

        // A failed parse leaves value at 0, and that 0 is cast to SubsystemType unchecked.
        int.TryParse(nullValue, out var value);

        return (SubsystemType)value;
    }

    /// <summary>
    /// Accepts every type, so the converter only takes effect where it is attached explicitly.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        return true;
    }
}
