/*
 * A list property with Id MainArticleSelection.VoltageULCSA and four voltage constants, 208V to
 * 600V. These are the same four voltages that the PowerUl...PropertyInfo subclasses carry in their
 * Ids.
 */
namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class UtilizationCategoryAndOperatingVoltageUlPropertyInfo : ListPropertyInfo {
    public UtilizationCategoryAndOperatingVoltageUlPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }
    
    internal override string Id => "MainArticleSelection.VoltageULCSA";

    public static readonly ValueWithUnit At208V = ValueWithUnit.Create("208V");
    public static readonly ValueWithUnit At240V = ValueWithUnit.Create("240V");
    public static readonly ValueWithUnit At480V = ValueWithUnit.Create("480V");
    public static readonly ValueWithUnit At600V = ValueWithUnit.Create("600V");
}
