/*
 * Handles a list of FeatureModeConditions in the {"$values": [...]} shape, passing each item to
 * FeatureModeConditionsConverter with case-insensitive property matching.
 */
using System.Text.Json;

using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

public class ListOfFeatureModeConditionsConverter : SimpleListOfConverter<FeatureModeConditions>
{
    protected override JsonSerializerOptions GetOptions()
    {
        return new JsonSerializerOptions
        {
            Converters =
            {
                new FeatureModeConditionsConverter()
            },
            PropertyNameCaseInsensitive = true
        };
    }
}
