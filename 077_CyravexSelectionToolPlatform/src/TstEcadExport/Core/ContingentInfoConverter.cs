// Written for this build: reads and writes the cloud's export quota (016 ContingentInfo) by its JSON names.
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core;

/// <summary>
/// <see cref="ContingentInfo"/> by the names of its data contract ("id", "accountId", "latestExport", "contingentHour",
/// "contingentMonth", "limited"; any letter case); other members are skipped.
/// </summary>
public class ContingentInfoConverter : JsonConverter<ContingentInfo>
{
    /// <summary>
    /// Needs the reader on StartObject and leaves it on the matching EndObject, as System.Text.Json
    /// requires of a converter so the serializer can continue after it.
    /// </summary>
    public override ContingentInfo Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("A contingent info must be a JSON object.");
        }

        // Members missing from the JSON keep these defaults: zero for the numbers,
        // DateTime.MinValue and false.
        int id = 0, accountId = 0, perHour = 0, perMonth = 0;
        var latestExport = DateTime.MinValue;
        var limited = false;
        while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
        {
            var name = reader.GetString();
            // The reader stood on a property name; this Read moves it onto that property's value.
            reader.Read();
            // Lower-casing the name makes matching case-insensitive, so "AccountId" and
            // "accountid" hit the same case.
            switch (name?.ToLowerInvariant())
            {
                case "id":
                    // GetInt32 throws when the value is not a JSON number or does not fit an int.
                    id = reader.GetInt32();
                    break;
                case "accountid":
                    accountId = reader.GetInt32();
                    break;
                case "latestexport":
                    // A JSON null maps to DateTime.MinValue, the same value a missing member
                    // leaves.
                    latestExport = reader.TokenType == JsonTokenType.Null ? DateTime.MinValue : reader.GetDateTime();
                    break;
                case "contingenthour":
                    perHour = reader.GetInt32();
                    break;
                case "contingentmonth":
                    perMonth = reader.GetInt32();
                    break;
                case "limited":
                    limited = reader.GetBoolean();
                    break;
                default:
                    // Skip steps over the whole value, nested objects or arrays included, so the
                    // loop resumes at the next property name.
                    reader.Skip();
                    break;
            }
        }

        return new ContingentInfo(id, accountId, latestExport, perHour, perMonth, limited);
    }

    /// <summary>
    /// Writes the literal camel-case names that Read accepts, unaffected by any naming policy in
    /// options; a MinValue date is written as a date string and reads back as MinValue.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, ContingentInfo value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        writer.WriteNumber("id", value.Id);
        writer.WriteNumber("accountId", value.AccountId);
        writer.WriteString("latestExport", value.LatestExport);
        writer.WriteNumber("contingentHour", value.PerHour);
        writer.WriteNumber("contingentMonth", value.PerMonth);
        writer.WriteBoolean("limited", value.Limited);
        writer.WriteEndObject();
    }
}
