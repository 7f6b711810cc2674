/*
 * A PowerUlPropertyInfo with Id MainArticleSelection.PowerULCSA_480V. Its constructor forwards the
 * value and optional available values unchanged.
 */
namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class PowerUlAt480VPropertyInfo : PowerUlPropertyInfo {
    public PowerUlAt480VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }
    
    internal override string Id => "MainArticleSelection.PowerULCSA_480V";
}
