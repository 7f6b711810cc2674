/*
 * A list property with Id MainArticleSelection.Baugroesse that exposes eight shared ValueWithUnit
 * constants, S00 through S12. Each constant is created from its own field name through nameof, so
 * renaming a field also changes the text passed to ValueWithUnit.Create.
 */
namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class SizePropertyInfo : ListPropertyInfo {
    public SizePropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }

    internal override string Id => "MainArticleSelection.Baugroesse";

    public static readonly ValueWithUnit S00 = ValueWithUnit.Create(nameof(S00));
    public static readonly ValueWithUnit S0 = ValueWithUnit.Create(nameof(S0));
    public static readonly ValueWithUnit S1 = ValueWithUnit.Create(nameof(S1));
    public static readonly ValueWithUnit S2 = ValueWithUnit.Create(nameof(S2));
    public static readonly ValueWithUnit S3 = ValueWithUnit.Create(nameof(S3));
    public static readonly ValueWithUnit S6 = ValueWithUnit.Create(nameof(S6));
    public static readonly ValueWithUnit S10 = ValueWithUnit.Create(nameof(S10));
    public static readonly ValueWithUnit S12 = ValueWithUnit.Create(nameof(S12));
}
