/*
 * Describes a tree of property keys whose values are looked up per Mlfb. A preset value registered
 * for an Mlfb takes precedence over the product service. A missing or failing lookup yields a null
 * string value rather than an exception.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;

public class HierarchicalProperty
{
    public IEnumerable<HierarchicalProperty> Children { get; set; } = Enumerable.Empty<HierarchicalProperty>();

    public IDictionary<string, ValueWithUnit> PresetPropertyValues { get; } = new Dictionary<string, ValueWithUnit>();

    public HierarchicalProperty(string propertyKey)
    {
        PropertyKey = propertyKey;
    }

    public string PropertyKey { get; }

    /// <summary>
    /// A preset entry wins even when it is null itself; otherwise the product service is asked for
    /// the value. Both a null reference and a value flagged IsNull become
    /// ValueWithUnit.CreateNull(Unit.String).
    /// </summary>
    public virtual ValueWithUnit ResolvePropertyValue(IProductService productService, string forMlfb)
    {
        if (PresetPropertyValues.ContainsKey(forMlfb))
            return PresetPropertyValues[forMlfb];

        try
        {
            var valueWithUnit = productService.GetArticlePropertyValue(forMlfb, PropertyKey);
            return valueWithUnit is null || valueWithUnit.IsNull
                ? ValueWithUnit.CreateNull(Unit.String)
                : valueWithUnit;
        }
        catch (System.Exception)
        {
            return ValueWithUnit.CreateNull(Unit.String);
        }
    }
}
