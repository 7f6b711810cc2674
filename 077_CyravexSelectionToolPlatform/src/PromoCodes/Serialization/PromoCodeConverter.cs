/*
 * Converter for a single promo code; its options add IEvaluateableConverter so the interface-typed
 * Condition can be read, and match property names case-insensitively.
 */
using System.Text.Json;
using Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

namespace Cyravex.SelectionTool.Platform.PromoCodes.Serialization;

public class PromoCodeConverter : SimpleConverter<PromoCode>
{
    protected override JsonSerializerOptions GetOptions()
    {
        return new JsonSerializerOptions
        {
            Converters = { new IEvaluateableConverter() },
            PropertyNameCaseInsensitive = true,
        };
    }
}
