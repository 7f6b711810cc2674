/*
 * A list property with Id "InstallationPosition". The constructor forwards the value and optional
 * available values to ListPropertyInfo.
 */
namespace Cyravex.Plugin.DeviceCreation.Controller.Et200Sp;

internal class InstallationPositionPropertyInfo : ListPropertyInfo {
    internal InstallationPositionPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) :
        base(value, availableValues) {
    }

    internal override string Id => "InstallationPosition";
}
