/*
 * A PowerUlPropertyInfo with Id MainArticleSelection.PowerULCSA_208V. Its constructor forwards the
 * value and optional available values unchanged.
 */
namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class PowerUlAt208VPropertyInfo : PowerUlPropertyInfo {
    public PowerUlAt208VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }
    
    internal override string Id => "MainArticleSelection.PowerULCSA_208V";
}
