/*
 * Rewrites stored project data from the 2025_04 layout to the 2025_05 layout. DoMigration walks
 * every axis group and deletes two gantry properties. It then re-stores three numeric input values
 * (two voltages and one temperature) as plain SZ doubles under the same names. Finally it visits
 * each DC link group and turns a stored Liquid cooling method into AirCooled. Each per-axis step
 * reads, deletes and rewrites only its own property, and DoFinalizeMigration does nothing.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Converter.DomainModel.Common.Enums;
using Siemens.Sizer.UnitHandling.Ids;
using System.Linq;

namespace Desktop.Common.Infrastructure.ProjectMigration;
public sealed class MigratorFromVersion2025_04_ToVersion2025_05 : IMigrationStep
{
    public const string GantrySelectionProperty = "GantrySelection";
    public const string LoadDistributionOfAsymmetricPayloadProperty = "LoadDistributionOfAsymmetricPayload";
    public const string StandardVoltageOfSupplySystemProperty = "StandardVoltageOfSupplySystem";
    public const string PermanentlyDivergentSupplyVoltageProperty = "PermanentlyDivergentSupplyVoltage";
    public const string MotorCoolantTemperatureProperty = "MotCoolantTemp";
    public const string DCLinkCoolingMethodProperty = "DCLinkCoolingMethod";

    public void DoMigration(IGraph graph)
    {
        // Guards the graph before any group is read.
        Precondition.IsNotNull(graph, nameof(graph));

        // Only groups of the axis group type are selected here, and the null-forgiving operator
        // assumes the query returns a collection.
        var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance())!;

        foreach (IExtensibleGroup axis in axisGroups)
        {
            CleanUpGantryProperties(axis);
            MigrateStandardVoltageOfSupplySystem(axis);
            MigratePermanentlyDivergentSupplyVoltage(axis);
            MigrateMotorCoolantTemperature(axis);
        }

        // DC links are handled once for the whole graph, after every axis has been processed.
        MigrateDcLinksVentillationMode(graph);
    }

    public void DoFinalizeMigration(IGraph graph)
    {
    }

    /// <summary>
    /// Retrieving axis properties leads to an update of logical connections because 
    /// the properties are implemented as getter-only properties. This of course
    /// happens only one time. As soon as the getter-only properties are converted
    /// so that they store their results and we continue to not update logical 
    /// connections when retrieving axis properties, these methods are obsolete.
    /// </summary>
    /// <param name="axis">Axis to migrate.</param>
    private static void CleanUpGantryProperties(IPropertyContainer axis)
    {
        axis.DeleteBool(GantrySelectionProperty);
        axis.DeleteSZDouble(LoadDistributionOfAsymmetricPayloadProperty);
    }

    private static void MigrateStandardVoltageOfSupplySystem(IPropertyContainer axis)
    {
        // Reads the old value with the Voltage400V460 unit group; the result may be null, which
        // the ?. below handles.
        var voltageValue = axis.RestoreNumericInputValue(
            StandardVoltageOfSupplySystemProperty,
            UnitGroupId.Voltage400V460, null, null);
        // The old value is deleted whether or not it held a domain value, so an axis without one
        // ends with no property under this name.
        axis.DeleteNumericInputValue(StandardVoltageOfSupplySystemProperty);

        // Only a non-null domain value is written back, as an SZ double under the same property
        // name that was just deleted.
        var standardVoltageOfSupplySystem = voltageValue?.DomainValue;
        if (standardVoltageOfSupplySystem is not null)
        {
            axis.StoreSZDouble(StandardVoltageOfSupplySystemProperty, standardVoltageOfSupplySystem.Value);
        }
    }

    private static void MigratePermanentlyDivergentSupplyVoltage(IPropertyContainer axis)
    {
        // Follows the same restore, delete and re-store sequence as the standard voltage, with the
        // same unit group.
        var voltageValue = axis.RestoreNumericInputValue(
            PermanentlyDivergentSupplyVoltageProperty,
            UnitGroupId.Voltage400V460, null, null);
        axis.DeleteNumericInputValue(PermanentlyDivergentSupplyVoltageProperty);

        var permanentlyDivergentSupplyVoltage = voltageValue?.DomainValue;
        if (permanentlyDivergentSupplyVoltage is not null)
        {
            axis.StoreSZDouble(PermanentlyDivergentSupplyVoltageProperty, permanentlyDivergentSupplyVoltage.Value);
        }
    }

    private static void MigrateMotorCoolantTemperature(IPropertyContainer axis)
    {
        // Restored with the Temperature unit group instead of a voltage group.
        var voltageValue = axis.RestoreNumericInputValue(
            MotorCoolantTemperatureProperty,
            UnitGroupId.Temperature, null, null);
        axis.DeleteNumericInputValue(MotorCoolantTemperatureProperty);

        var motCoolantTemp = voltageValue?.DomainValue;
        // Unlike the voltages, a temperature is kept only when its inner value is above zero. For
        // example, 40 is re-stored, while 0 or -5 stays deleted.
        if (motCoolantTemp is not null && motCoolantTemp.Value is { Value: > 0 })
        {
            axis.StoreSZDouble(MotorCoolantTemperatureProperty, motCoolantTemp.Value);
        }
    }

    private static void MigrateDcLinksVentillationMode(IGraph graph)
    {
        // All extensible groups are fetched and then filtered by DcLinkGroupType, instead of
        // asking the graph for one type instance as with axes.
        var dcLinks = graph.GetExtensibleGroups()!
            .Where(d => d.Type is DcLinkGroupType);

        foreach (var dcLink in dcLinks)
        {
            var mode = dcLink.RestoreEnum<CoolingMethod>(DCLinkCoolingMethodProperty);
            // Only Liquid is rewritten to AirCooled; every other cooling method is left
            // unchanged.
            if (mode == CoolingMethod.Liquid)
            {
                // The write goes through the graph's writer for this group, whereas the axis steps
                // store directly on the container.
                graph.GetWriter(dcLink).StoreEnum(DCLinkCoolingMethodProperty, CoolingMethod.AirCooled);
            }
        }
    }
}
