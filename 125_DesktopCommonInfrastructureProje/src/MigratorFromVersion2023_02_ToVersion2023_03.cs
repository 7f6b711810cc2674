/*
 * Moves a project graph's stored settings to the 2023_03 layout in two phases. DoMigration turns
 * each axis group's power and signal connection cable flags (custom cable, add extension cables,
 * extension count) into one CableSegmentationType value and deletes the old keys. For custom power
 * cables it also folds the extension lengths into BasicCableLength. It then gives each DC link
 * group a single power group with id 0 and copies the group's two power factors into it.
 * DoFinalizeMigration deletes the old DC link factor keys and the frequency converter base-type
 * keys, so it must run after DoMigration has read those factors.
 */
using PowerFactorsStorage = Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects.PowerFactorsStorage;
using PowerGroupInfoStorage = Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects.PowerGroupInfoStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.PlugIn;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.ProjectMigration;

public sealed class MigratorFromVersion2023_02_ToVersion2023_03 :
    IMigrationStep
{
    /// <summary>
    /// Unit group passed to every length read in GetSumLength4Cable, together with the bounds 1 and
    /// 999.
    /// </summary>
    private const UnitGroupId LengthUnitGroupId = (UnitGroupId)2;

    /// <summary>
    /// Rewrites the cable and DC link data but leaves the old DC link factor keys in place, because
    /// DoFinalizeMigration deletes them.
    /// </summary>
    public void DoMigration(IGraph graph)
    {
        UpdateSegmentationTypeInPowerConnections(graph);
        UpdateSegmentationTypeInSignalConnections(graph);
        CreateDcLinkGrouping(graph);
    }

    /// <summary>
    /// If this ran before DoMigration, CreateDcLinkGrouping would find no factors and would store
    /// its power group with null factors.
    /// </summary>
    public void DoFinalizeMigration(IGraph graph)
    {
        CleanUpFreqConvDevices(graph);
        CleanUpDcLinkFactors(graph);
    }

    private static void UpdateSegmentationTypeInPowerConnections(IGraph graph)
    {
        foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
        {
            // Only the first PowerConnection container of each axis group is migrated, and groups
            // without one are skipped.
            var container = axisGroup.GetContainers().FirstOrDefault(
                x => x.ContainerType == "PowerConnection");
            if (container == null)
            {
                continue;
            }

            var customCable = SerializationHelperCommons.RestoreBool(container, "CustomCable");
            var addExtensionCables = SerializationHelperCommons.RestoreBool(container, "AddExtensionCables");
            var extensionCablesCount = SerializationHelperCommons.RestoreInt(container, "ExtensionCablesCount");
            // The restored values are nullable, so a missing flag falls through to Undefined. For
            // example, CustomCable false, AddExtensionCables true and count 2 gives
            // BasicWithTwoExtensions, a negative count gives Undefined, and any CustomCable of
            // true gives Undefined.
            var cableSegmentationType = customCable switch
            {
                false when addExtensionCables == true => extensionCablesCount switch
                {
                    null => CableSegmentationType.Basic,
                    0 => CableSegmentationType.Basic,
                    1 => CableSegmentationType.BasicWithOneExtension,
                    2 => CableSegmentationType.BasicWithTwoExtensions,
                    3 => CableSegmentationType.BasicWithThreeExtensions,
                    > 3 => CableSegmentationType.BasicWithFourExtensions_deprecated,
                    _ => CableSegmentationType.Undefined,
                },
                false when addExtensionCables == false => CableSegmentationType.Basic,
                _ => CableSegmentationType.Undefined
            };

            // A custom cable keeps the Undefined type, but its total length becomes basic plus
            // extensions. For example, basic 10, first 5, second 3 and count 2 store 18. A null
            // count fails the > 0 test, so the length is left alone.
            if (customCable == true && extensionCablesCount > 0 &&
                GetSumLength4Cable(extensionCablesCount.Value, container) is { } inputValue)
            {
                SerializationHelperCommons.StoreNumericInputValue(container, "BasicCableLength", inputValue);
            }

            // The old keys are deleted only after all three were read above. A second run would
            // therefore see nulls and store Undefined.
            SerializationHelperCommons.StoreEnum(container, "CableSegmentationType", cableSegmentationType);
            SerializationHelperCommons.DeleteBool(container, "CustomCable");
            SerializationHelperCommons.DeleteBool(container, "AddExtensionCables");
            SerializationHelperCommons.DeleteInt(container, "ExtensionCablesCount");
        }
    }

    /// <summary>
    /// Uses the same mapping as for power connections, but the custom flag is read from
    /// UseCustomSignalCable and no lengths are summed.
    /// </summary>
    private static void UpdateSegmentationTypeInSignalConnections(IGraph graph)
    {
        foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
        {
            var container = axisGroup.GetContainers().FirstOrDefault(
                x => x.ContainerType == "SignalConnection");
            if (container == null)
            {
                continue;
            }

            var customCable = SerializationHelperCommons.RestoreBool(container, "UseCustomSignalCable");
            var addExtensionCables = SerializationHelperCommons.RestoreBool(container, "AddExtensionCables");
            var extensionCablesCount = SerializationHelperCommons.RestoreInt(container, "ExtensionCablesCount");
            var cableSegmentationType = customCable switch
            {
                false when addExtensionCables == true => extensionCablesCount switch
                {
                    null => CableSegmentationType.Basic,
                    0 => CableSegmentationType.Basic,
                    1 => CableSegmentationType.BasicWithOneExtension,
                    2 => CableSegmentationType.BasicWithTwoExtensions,
                    3 => CableSegmentationType.BasicWithThreeExtensions,
                    > 3 => CableSegmentationType.BasicWithFourExtensions_deprecated,
                    _ => CableSegmentationType.Undefined,
                },
                false when addExtensionCables == false => CableSegmentationType.Basic,
                _ => CableSegmentationType.Undefined
            };

            SerializationHelperCommons.StoreEnum(container, "CableSegmentationType", cableSegmentationType);
            SerializationHelperCommons.DeleteBool(container, "UseCustomSignalCable");
            SerializationHelperCommons.DeleteBool(container, "AddExtensionCables");
            SerializationHelperCommons.DeleteInt(container, "ExtensionCablesCount");
        }
    }

    /// <summary>
    /// Returns null only for a null container. If BasicCableLength has no domain value, that value
    /// is returned unchanged. Otherwise the minimum lengths of the first extensionCount extensions,
    /// at most four, are added. An extension whose value is missing adds nothing, and a count above
    /// 4 still adds only four extensions.
    /// </summary>
    private static NumericInputValue? GetSumLength4Cable(int extensionCount, IArticleContainer? container)
    {
        if (container == null)
        {
            return null;
        }

        var originalTotalLength = SerializationHelperCommons.RestoreNumericInputValue(
            container, "BasicCableLength", LengthUnitGroupId, 1, 999);

        if (originalTotalLength.DomainValue == null)
        {
            return originalTotalLength;
        }

        var value = originalTotalLength.DomainValue.Value.Value;

        if (extensionCount >= 1)
        {
            var segmentLength = SerializationHelperCommons.RestoreNumericInputValue(
                container, "FirstExtensionCableMinLength", LengthUnitGroupId, 1, 999);

            if (segmentLength.DomainValue != null)
            {
                value += segmentLength.DomainValue.Value.Value;
            }
        }

        if (extensionCount >= 2)
        {
            var segmentLength = SerializationHelperCommons.RestoreNumericInputValue(
                container, "SecondExtensionCableMinLength", LengthUnitGroupId, 1, 999);

            if (segmentLength.DomainValue != null)
            {
                value += segmentLength.DomainValue.Value.Value;
            }
        }

        if (extensionCount >= 3)
        {
            var segmentLength = SerializationHelperCommons.RestoreNumericInputValue(
                container, "ThirdExtensionCableMinLength", LengthUnitGroupId, 1, 999);

            if (segmentLength.DomainValue != null)
            {
                value += segmentLength.DomainValue.Value.Value;
            }
        }

        if (extensionCount >= 4)
        {
            var segmentLength = SerializationHelperCommons.RestoreNumericInputValue(
                container, "FourthExtensionCableMinLength", LengthUnitGroupId, 1, 999);

            if (segmentLength.DomainValue != null)
            {
                value += segmentLength.DomainValue.Value.Value;
            }
        }

        // The sum keeps the significant digits of the basic length, and the original input value
        // is passed along to the new value.
        return new NumericInputValue(new Siemens.Sizer.Significance.SZDouble(
            value, originalTotalLength.DomainValue.Value.SigDigits),
            originalTotalLength);
    }

    /// <summary>
    /// Sets up one power group per DC link group, with id 0. Every axis connected through
    /// DcLinkAxisConnection is assigned to that group.
    /// </summary>
    private void CreateDcLinkGrouping(IGraph graph)
    {
        var dcLinkGroups = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToList();
        foreach (var dcLinkGroup in dcLinkGroups)
        {
            var dcLinkConnections = dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
                .Select(x => x.Target.Id);
            var logicalConnection = new LogicalConnectionWrapper(dcLinkGroup, LogicalConnectionGuids.DcLinkAxisConnection);
            foreach (var dcConnection in dcLinkConnections)
            {
                // Each connection's data is written through the wrapper, so the group id is stored
                // on the connection and not on the axis or the group.
                logicalConnection.WriteInto(dcConnection, x =>
                {
                    SerializationHelperCommons.StoreInt(x, "AxisAssignmentPowerGroupId", 0);
                });
            }

            var continuousPowerFactor = SerializationHelperCommons.RestoreSZDouble(
                dcLinkGroup, "DCLinkPowerContinuousPowerFactor");
            var maxPowerFactor = SerializationHelperCommons.RestoreSZDouble(
                dcLinkGroup, "DCLinkPowerMaxPowerFactor");

            // Factors are stored only when both were restored. If either one is missing, the power
            // group gets null factors.
            PowerFactorsStorage? powerFactorsStorage = null;
            if (continuousPowerFactor is not null && maxPowerFactor is not null)
            {
                powerFactorsStorage = new PowerFactorsStorage(
                    continuousPowerFactor.Value, maxPowerFactor.Value);
            }

            // Id 0 matches the AxisAssignmentPowerGroupId written to every connection above.
            var powerGroupInfoStorage = new PowerGroupInfoStorage(0, powerFactorsStorage);

            // The list always holds exactly this one group and is serialized as JSON under
            // DcLinkPowerGroups.
            SerializationHelperCommons.StoreListJson(
                dcLinkGroup,
                "DcLinkPowerGroups",
                new List<PowerGroupInfoStorage> { powerGroupInfoStorage });
        }
    }

    /// <summary>
    /// Removes six base-type keys from every frequency converter device. Devices of other types are
    /// not touched.
    /// </summary>
    private static void CleanUpFreqConvDevices(IGraph graph)
    {
        var freqConvDeviceType = FrequencyConverterDeviceType.GetInstance();
        foreach (var device in graph.GetDevices().Where(device => device.DeviceType.Equals(freqConvDeviceType)))
        {
            SerializationHelperCommons.DeleteString(device, "OrdNmb_Basetype");
            SerializationHelperCommons.DeleteInt(device, "Series_Basetype");
            SerializationHelperCommons.DeleteString(device, "ShortOptions_Basetype");
            SerializationHelperCommons.DeleteEnum(device, "CoolingMethod_Basetype");
            SerializationHelperCommons.DeleteInt(device, "IpProtection_Basetype");
            SerializationHelperCommons.DeleteInt(device, "MainPhases_Basetype");
        }
    }

    /// <summary>
    /// Deletes the two factor keys that CreateDcLinkGrouping copied into DcLinkPowerGroups.
    /// </summary>
    private void CleanUpDcLinkFactors(IGraph graph)
    {
        var dcLinkGroups = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToList();
        foreach (var dcLinkGroup in dcLinkGroups)
        {
            SerializationHelperCommons.DeleteSZDouble(dcLinkGroup, "DCLinkPowerContinuousPowerFactor");
            SerializationHelperCommons.DeleteSZDouble(dcLinkGroup, "DCLinkPowerMaxPowerFactor");
        }
    }
}
