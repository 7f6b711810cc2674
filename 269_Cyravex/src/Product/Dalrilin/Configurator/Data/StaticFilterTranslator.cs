/*
 * Turns a filter value into display text by looking up an id built from the definition's TextId
 * and the value.
 */
using System.Globalization;
using Cyravex.Business;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data;

internal class StaticFilterTranslator : ITranslator
{
    private readonly FilterDefinition _definition;
    private readonly IProductData _productData;

    public StaticFilterTranslator(FilterDefinition definition, IProductData productData)
    {
        _definition = definition;
        _productData = productData;
    }

    public string Translate(ValueWithUnit value, CultureInfo culture)
    {
        // The value enters through its string form, so a TextId 'A' and a value that prints as 'B'
        // give the id 'A.B'.
        var id = _definition.TextId + "." + value;
        return _productData.GetText(id);
    }
}
