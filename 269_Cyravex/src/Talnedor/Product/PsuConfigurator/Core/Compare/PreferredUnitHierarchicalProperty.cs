/*
 * Resolves a value like its base class and then converts it to PreferredUnit. The conversion
 * happens only when both units share the same default unit; otherwise the resolved value is
 * returned unchanged.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;

internal class PreferredUnitHierarchicalProperty : HierarchicalProperty
{
    public Unit PreferredUnit { get; }

    public PreferredUnitHierarchicalProperty(string propertyKey, Unit preferredUnit)
        : base(propertyKey)
    {
        PreferredUnit = preferredUnit;
    }

    public override ValueWithUnit ResolvePropertyValue(IProductService productService, string forMlfb)
    {
        var value = base.ResolvePropertyValue(productService, forMlfb);

        // Do not convert if not possible (for exampel for strings)
        if (!AreUnitsConvertible(value.Unit, PreferredUnit))
            return value;

        return value.AsUnit(PreferredUnit);
    }

    /// <summary>
    /// Two units count as convertible when their DefaultUnit matches, for example millimetres and
    /// metres if both report the same default length unit.
    /// </summary>
    private static bool AreUnitsConvertible(Unit unit1, Unit unit2)
    {
        return unit1.DefaultUnit == unit2.DefaultUnit;
    }
}
