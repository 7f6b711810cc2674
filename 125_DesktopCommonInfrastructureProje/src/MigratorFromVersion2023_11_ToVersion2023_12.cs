/*
 * Upgrades a project graph by one version step in two passes. The first pass runs per axis group
 * and sets a manufacturer name on connection articles whose Mlfb starts with one of two known
 * prefixes. The second pass changes a stored AxisType of DriveCLiQ to PowerNetwork for each axis
 * group attached to a motion control network that also connects a device of one specific
 * controller type.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.PlugIn;

namespace Desktop.Common.Infrastructure.ProjectMigration;

public sealed class MigratorFromVersion2023_11_ToVersion2023_12 : IMigrationStep
{
    #region Properties

    #region Private Static Fields Selection

    /// <summary>
    /// Key of the serialized manufacturer name property that is written on each matching article.
    /// </summary>
    private static class LegacyGraphPropNames
    {
        public const string ManufacturerName = "ManufacturerName";
    }

    /// <summary>
    /// Connection container types whose articles can receive a manufacturer name. Containers of any
    /// other type are not touched.
    /// </summary>
    private static List<string> relevantContainerTypes = new()
    {
        "DriveCliqConnection",
        "PowerConnection",
        "BrakeConnection",
        "SignalConnection",
        "TemperatureConnection",
        "FirstMachineEncoderConnection",
        "SecondMachineEncoderConnection"
    };

    /// <summary>
    /// Each Mlfb prefix is paired with the manufacturer name stored on articles whose Mlfb starts
    /// with that prefix.
    /// </summary>
    private const string MlfbPrefixKnorrtec = "ZKT:";
    private const string ManufacturerNameKnorrtec = "KnorrTec GmbH";
    private const string MlfbPrefixHarting = "HTG:";
    private const string ManufacturerNameHarting = "HARTING Deutschland GmbH & Co. KG";

    /// <summary>
    /// Key of the serialized AxisType enum on an axis group.
    /// </summary>
    private const string AxisTypeKey = "AxisType";
    
    #endregion

    #endregion

    #region Interface Impl. IMigrationStep

    /// <summary>
    /// Manufacturer names are set for all axis groups before the axis type pass runs.
    /// </summary>
    public void DoMigration(IGraph graph)
    {
        Precondition.IsNotNull(graph, nameof(graph));

        var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList();
        foreach (var axisGroup in axisGroups)
        {
            MigrateManufacturerNames(axisGroup);
        }

        MigrateAxisType(graph);
    }

    public void DoFinalizeMigration(IGraph graph)
    {
    }

    #endregion

    #region Migrate Manufacturer names

    /// <summary>
    /// Inside each relevant container, overwrites ManufacturerName on every article whose Mlfb
    /// starts with either prefix. Articles that match neither prefix keep their value, and a null
    /// axis is ignored.
    /// </summary>
    internal static void MigrateManufacturerNames(IExtensibleGroup? axis)
    {
        if (axis == null)
        {
            return;
        }

        var containersWithHarting = axis.GetContainers()
            .Where(x => relevantContainerTypes.Contains(x.ContainerType));
        foreach (var containerWithHarting in containersWithHarting)
        {
            var articles = containerWithHarting?.GetArticles().ToList().Where(article =>
                article.Mlfb.StartsWith(MlfbPrefixHarting)).ToList();
            foreach (var article in articles)
            {
                SerializationHelperCommons.StoreString(article, LegacyGraphPropNames.ManufacturerName,
                    ManufacturerNameHarting);
            }

            var knorrArticles = containerWithHarting?.GetArticles().ToList().Where(article =>
                article.Mlfb.StartsWith(MlfbPrefixKnorrtec)).ToList();
            foreach (var article in knorrArticles)
            {
                SerializationHelperCommons.StoreString(article, LegacyGraphPropNames.ManufacturerName,
                    ManufacturerNameKnorrtec);
            }
        }
    }

    #endregion

    #region Migrate AxisType

    /// <summary>
    /// Only the first motion control network connected to an axis group is checked. AxisType
    /// changes only when that network connects a device whose DeviceTypeId matches the checked type
    /// and the stored value is DriveCLiQ. Any other value, or an axis group on no such network, is
    /// left unchanged.
    /// </summary>
    private void MigrateAxisType(IGraph graph)
    {
        var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToArray();
        var motionControlNetworks = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).ToArray();

        foreach (var axisGroup in axisGroups)
        {
            var network = motionControlNetworks.FirstOrDefault(x => x.GetConnectedExtensibleGroups()
                .Any(a => a.Id == axisGroup.Id));
            if (network == null)
            {
                continue;
            }

            var devices = network.GetConnectedDevices();
            if (devices.Any(x => x.DeviceType.DeviceTypeId == DeviceType.SinumerikOne.DeviceTypeId))
            {
                var axisType = SerializationHelperCommons.RestoreEnum<AxisType>(axisGroup, AxisTypeKey);

                if (axisType is AxisType.DriveCLiQ)
                {
                    SerializationHelperCommons.StoreEnum(axisGroup,
                        AxisTypeKey, AxisType.PowerNetwork);
                }
            }
        }
    }

    #endregion
}
