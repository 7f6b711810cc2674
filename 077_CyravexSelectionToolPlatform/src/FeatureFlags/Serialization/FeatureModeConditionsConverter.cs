/*
 * Reads and writes one FeatureModeConditions object through SimpleConverter. Its case-insensitive
 * options add IEvaluateableConverter, so nested expression properties take their concrete type
 * from $type.
 */
using System.Text.Json;

using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

public class FeatureModeConditionsConverter : SimpleConverter<FeatureModeConditions>
{
    protected override JsonSerializerOptions GetOptions()
    {
        return new JsonSerializerOptions
        {
            Converters =
            {
                new IEvaluateableConverter()
            },
            PropertyNameCaseInsensitive = true
        };
    }
}
