/*
 * Rewrites old DriveCliq endpoint properties into the newer SubType and Name properties. It works
 * on the property containers of motor module, line module and control unit devices, and on those
 * of axis and DC link groups. MigrateDriveCliqProperties gathers the containers through
 * GetRelevantContainers and runs MigrateProperties on each. MigrateProperties maps the old
 * EndpointDevice text through TryConvertEndpointDeviceToNewEnum, copies EndpointName and then
 * removes the old keys. No state is kept between calls; every change is written straight into the
 * graph's containers.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Axis.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects;

public static class DriveCliqMigrationHelper
{
    /// <summary>
    /// Migrates the DriveCliq connection properties from the container-based properties to a more generic wrapper based properties.
    /// </summary>
    /// <param name="graph">The graph containing the relevant containers.</param>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="graph"/> is null.</exception>
    public static void MigrateDriveCliqProperties(IGraph graph)
    {
        ArgumentNullException.ThrowIfNull(graph);
        // The query is lazy, so ToArray runs it in full before any container is changed; the
        // property writes then do not happen while the graph's device and group sequences are
        // still being enumerated.
        var containerArray = GetRelevantContainers(graph).ToArray();

        foreach (var container in containerArray)
        {
            MigrateProperties(container);
        }
    }

    /// <summary>
    /// Concatenates containers from three sources without removing duplicates, and nothing is
    /// evaluated until the caller enumerates the result.
    /// </summary>
    private static IEnumerable<IArticleContainer> GetRelevantContainers(IGraph graph)
    {
        // Device types are compared as strings, so each Guid is formatted with ToString and must
        // match DeviceTypeId in that same text form.
        var motorAndLineModuleAndControlUnit = graph.GetDevices()
            .Where(x => x.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString() ||
                        x.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString() ||
                        x.DeviceType.DeviceTypeId == Guids4Plugin.ControlUnitDeviceTypeId.ToString())
            .SelectMany(x => x.GetContainers());

        var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance())
            .SelectMany(x => x.GetContainers());

        var dcLinkGroups = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance())
            .SelectMany(x => x.GetContainers());

        var combinedContainers = motorAndLineModuleAndControlUnit
            .Concat(axisGroups)
            .Concat(dcLinkGroups);
        return combinedContainers;
    }

    /// <summary>
    /// New properties are written first, and the three old keys are removed whether or not a
    /// mapping was found, so an unmapped device value is dropped rather than kept.
    /// </summary>
    private static void MigrateProperties(IPropertyContainer container)
    {
        var endpointDeviceString = container.GetProperty("EndpointDevice");
        if (TryConvertEndpointDeviceToNewEnum(endpointDeviceString, out var newEnum))
        {
            // Stores the enum member's name: an old value "ThinLineModule" maps to
            // LineModule.Basic and SubType becomes "Basic", while the three SMC30 variants all
            // give "SMC30".
            container.SetProperty("SubType", newEnum.ToString());
        }

        var endpointName = container.GetProperty("EndpointName");
        // A null or empty EndpointName leaves any existing Name untouched.
        if (!string.IsNullOrEmpty(endpointName))
        {
            container.SetProperty("Name", endpointName);
        }

        container.RemoveProperty("EndpointDevice"); // old migration-relevant properties should always be deleted
        container.RemoveProperty("EndpointName");
        container.RemoveProperty("DQEndpoint");
    }

    /// <summary>
    /// Gives true and the new enum value for each mapped old value. Gives false and null when the
    /// text does not parse, names one of the hand-handled module types, or parses to a value with
    /// no case.
    /// </summary>
    private static bool TryConvertEndpointDeviceToNewEnum(string? endpointDeviceStr, out Enum? convertedEnum)
    {
        // Null text fails here; numeric text parses and then goes through the switch like any
        // other value.
        if (!Enum.TryParse(endpointDeviceStr, out EndpointDeviceOld endpointDevice))
        {
            convertedEnum = null;
            return false;
        }

        switch (endpointDevice)
        {
            case EndpointDeviceOld.ShieldOnly:
                convertedEnum = MotorModuleType.Single;
                break;
            case EndpointDeviceOld.Internal:
                convertedEnum = MotorModuleType.Combi;
                break;
            case EndpointDeviceOld.ThinLineModule:
                convertedEnum = LineModule.Basic;
                break;
            case EndpointDeviceOld.LineModuleCompactWo:
                convertedEnum = LineModule.Smart;
                break;
            case EndpointDeviceOld.LineModuleCompactWp:
                convertedEnum = LineModule.Active;
                break;
            case EndpointDeviceOld.TM15_VDCLink:
                convertedEnum = TerminalModule.TM15;
                break;
            case EndpointDeviceOld.SMC30_IncrMeaSys:
                convertedEnum = EndpointDevice.SMC30;
                break;
            case EndpointDeviceOld.SMC30_AbsMeaSys:
                convertedEnum = EndpointDevice.SMC30;
                break;
            case EndpointDeviceOld.SMC30_AbsMeaSysHighRes:
                convertedEnum = EndpointDevice.SMC30;
                break;
            case EndpointDeviceOld.TM31_DI_DO:
                convertedEnum = TerminalModule.TM31;
                break;
            case EndpointDeviceOld.UP_Controller:
                convertedEnum = TerminalModule.FeatureModule;
                break;
            case EndpointDeviceOld.TM54F:
                convertedEnum = TerminalModule.TM54F;
                break;
            case EndpointDeviceOld.BusAdapter:
                convertedEnum = DriveCliqHubType.DMC20;
                break;
            case EndpointDeviceOld.DriveCliqHub:
                convertedEnum = DriveCliqHubType.DME20;
                break;
            case EndpointDeviceOld.AdditionalDriveCliqNode:
                convertedEnum = ConfigItemType.VSM10;
                break;
            case EndpointDeviceOld.CompactFencePieceBase:
                convertedEnum = ConfigItemType.AIM;
                break;
            case EndpointDeviceOld.SingleMotorModule:
            case EndpointDeviceOld.DoubleMotorModule:
            case EndpointDeviceOld.SingleMotorModuleInsel:
            case EndpointDeviceOld.CuBlankRighthanded:
            case EndpointDeviceOld.CuBlankLefthanded:
                convertedEnum = null; // these types must be handled by hand since we need asset tags of the devices to be specific
                return false;
            default:
                convertedEnum = null;
                return false;
        }

        // Reached only after a case has assigned a non-null member, so this returns true for every
        // mapped value.
        return convertedEnum != null;
    }
}
