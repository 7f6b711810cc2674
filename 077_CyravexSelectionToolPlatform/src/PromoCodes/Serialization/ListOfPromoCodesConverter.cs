/*
 * List converter for promo codes whose options register PromoCodeConverter for the elements; each
 * GetOptions call builds fresh options.
 */
using System.Text.Json;
using Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

namespace Cyravex.SelectionTool.Platform.PromoCodes.Serialization;

public class ListOfPromoCodesConverter : SimpleListOfConverter<PromoCode>
{
    protected override JsonSerializerOptions GetOptions()
    {
        return new JsonSerializerOptions
        {
            Converters = { new PromoCodeConverter() }
        };
    }
}
