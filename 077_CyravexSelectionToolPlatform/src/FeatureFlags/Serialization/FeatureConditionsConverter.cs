/*
 * Reads and writes one FeatureConditions object through SimpleConverter. Its case-insensitive
 * options hold a single converter, which handles List<FeatureModeConditions> properties in the
 * $values wrapper shape.
 */
using System.Text.Json;

using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

public class FeatureConditionsConverter : SimpleConverter<FeatureConditions>
{
    protected override JsonSerializerOptions GetOptions()
    {
        return new JsonSerializerOptions
        {
            Converters =
            {
                new ListOfFeatureModeConditionsConverter(),
            },
            PropertyNameCaseInsensitive = true
        };
    }
}
