/*
 * Adds default values for new axis properties and reorganizes line-module data for the step from
 * 2025.02 to 2025.03. DoMigration first writes fixed gearbox, gantry and payload defaults on every
 * axis. It then sets fixed winding and parallel-connection counts on each line module and moves
 * its DC-link arrangement from the device to its "LineModule" container. DoFinalizeMigration does
 * nothing.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration;

using System.Linq;
using Desktop.Axis.PlugIn.Types;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Siemens.Sizer.Significance;

/// <summary>
/// Behandelt alle Datenmigrationen für den Schritt von Version 2025.02 zu 2025.03.
/// </summary>
public sealed class MigratorFromVersion2025_02_ToVersion2025_03 : IMigrationStep
{
    public const string Legacy_GearboxOutputDirection = "GearboxOutputDirection";
    public const string Legacy_GearboxPlanetaryCategory = "GearboxPlanetaryCategory";
    public const string GantrySelectionProperty = "GantrySelection";
    public const string LoadDistributionOfAsymmetricPayloadProperty = "LoadDistributionOfAsymmetricPayload";

    /// <summary>
    /// Führt die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoMigration(IGraph graph)
    {
        Precondition.IsNotNull(graph, nameof(graph));
        AddAxisPropertySupplySystemVoltageLevel(graph);
        MigrateParallelLineModuleChanges(graph);
    }

    /// <summary>
    /// Finalisiert die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoFinalizeMigration(IGraph graph)
    {
    }

    /// <summary>
    /// This writes the gearbox output direction and planetary category as Any, gantry selection as
    /// false and the asymmetric payload distribution as 50 on every axis. Any existing values under
    /// these names are overwritten.
    /// </summary>
    private static void AddAxisPropertySupplySystemVoltageLevel(IGraph graph)
    {
        foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
        {
            axis.StoreEnum(Legacy_GearboxOutputDirection, GearboxOutputDirection.Any);
            axis.StoreEnum(Legacy_GearboxPlanetaryCategory, GearboxPlanetaryCategory.Any);
            axis.StoreBool(GantrySelectionProperty, value: false);
            axis.StoreSZDouble(LoadDistributionOfAsymmetricPayloadProperty, new SZDouble(50));
        }
    }

    private static void MigrateParallelLineModuleChanges(IGraph graph)
    {
        foreach (IDevice lineModule in graph.GetDevices().Where(d => d.DeviceType.Equals(LineModuleDeviceType.GetInstance())))
        {
            // Every line module device gets these two counts unconditionally, whatever it stored
            // before.
            lineModule.StoreInt("NumberOfTransformerWinding", 2);
            lineModule.StoreInt("NumberOfParallelConnenctions", 1);

            int? dcLinkArrangementColumn = lineModule.RestoreInt("DcLinkArrangementColumn");
            int? dcLinkArrangementRow = lineModule.RestoreInt("DcLinkArrangementRow");
            var typeTemplate = lineModule.GetContainers().FirstOrDefault(x => x.ContainerType == "LineModule");

            // The arrangement moves only if both column and row exist and a "LineModule" container
            // is found. Otherwise both values stay on the device. They are deleted from the device
            // and then written to the container, so they end up in only one place.
            if (dcLinkArrangementColumn.HasValue && dcLinkArrangementRow.HasValue && typeTemplate != null)
            {
                lineModule.DeleteInt("DcLinkArrangementColumn");
                lineModule.DeleteInt("DcLinkArrangementRow");
                typeTemplate.StoreInt("DcLinkArrangementColumn", dcLinkArrangementColumn.Value);
                typeTemplate.StoreInt("DcLinkArrangementRow", dcLinkArrangementRow.Value);
            }
        }
    }
}
