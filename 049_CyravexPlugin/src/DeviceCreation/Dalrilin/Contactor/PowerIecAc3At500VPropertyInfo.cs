/*
 * A PowerIecPropertyInfo with Id MainArticleSelection.PowerIEC_AC3_500V. Its constructor forwards
 * the value and optional available values unchanged.
 */
namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class PowerIecAc3At500VPropertyInfo : PowerIecPropertyInfo {
    public PowerIecAc3At500VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }

    internal override string Id => "MainArticleSelection.PowerIEC_AC3_500V";
}
