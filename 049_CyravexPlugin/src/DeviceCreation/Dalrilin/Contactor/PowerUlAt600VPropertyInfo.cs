/*
 * A PowerUlPropertyInfo with Id MainArticleSelection.PowerULCSA_600V. Its constructor forwards the
 * value and optional available values unchanged.
 */
namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class PowerUlAt600VPropertyInfo : PowerUlPropertyInfo {
    public PowerUlAt600VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }
    
    internal override string Id => "MainArticleSelection.PowerULCSA_600V";
}
