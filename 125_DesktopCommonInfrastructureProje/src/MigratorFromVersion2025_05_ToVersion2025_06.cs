using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.ProjectMigration;

/// <summary>
/// Migration step from the 2025_05 to the 2025_06 project format: it removes supply modules and
/// assumed converter ids, and renames motor devices and gearbox and motor series.
/// </summary>
public sealed class MigratorFromVersion2025_05_ToVersion2025_06 : IMigrationStep
{
    public const string AssumedFreqConvIdProperty = "AssumedFreqConvId";

    // Gearbox portfolio series that changed since 2025_05 version
    private readonly Dictionary<int, string> _gearboxDictionary = new()
    {
        { 1000, "Innomotics 2KJ3" },
        { 1001, "Innomotics 2KJ3" }
    };

    // Motor portfolio series that changed since 2025_05 version
    private readonly Dictionary<int, string> _motorseriesDictionary = new()
    {
        { 250, "Innomotics 2KJ3 - asynchronous IEC geared motors" },
        { 251, "Innomotics 2KJ3 - asynchronous IEC geared motors" },
        { 253, "Innomotics 2KJ3 - asynchronous North American market geared motors " },
        { 254, "Innomotics 2KJ3 - asynchronous North American market geared motors " },
        { 255, "Innomotics 2KJ3 - reluctance geared motors" },
        { 590, "Innomotics 2KJ3 - asynchronous explosion-protected geared motors" },
        { 591, "Innomotics 2KJ3 - asynchronous explosion-protected geared motors" },
        { 595, "Innomotics 2KJ3 - asynchronous explosion-protected geared motors" },
        { 596, "Innomotics 2KJ3 - asynchronous explosion-protected geared motors" },
        { 600, "Innomotics 2KJ8 - asynchronous geared motors" },
        { 601, "Innomotics 2KJ8 - asynchronous geared motors" },
        { 610, "Innomotics 2KJ8 - reluctance geared motors" },
        { 611, "Innomotics 2KJ8 - reluctance geared motors" },
        { 620, "Innomotics 2KJ3 - asynchronous Converter World geared motors" }
    };

    /// <summary>
    /// New Eagle series name and gearbox coming with Eagle series
    /// </summary>
    private const string GearboxOptionsProperty = "GearboxOptions";

    /// <summary>
    /// JSON-serialized list of selection options on each axis, handled the same way as the gearbox
    /// options.
    /// </summary>
    private const string MotorOptionsProperty = "MotorOptions";
    private const string DeviceNameInnomoticsEagle = "Innomotics 2KJ3 - Eagle Line";
    private const string LegacyMotorPropName_ProductFamilyBasetype = "ProdFam_Basetype";

    public void DoMigration(IGraph graph)
    {
        Precondition.IsNotNull(graph, nameof(graph));

        //Final migration
        DeleteLineModulesFromDcLinksWithoutAxes(graph);
        // The assumed frequency converter id is removed from motors, drive systems, alien motors
        // and axes.
        CleanupAssumedFc(graph);

        //Intermediate devs
        MigrateMotorDeviceNames(graph);
        // Motor device names are changed before the series options; the two touch different
        // containers, so this order is not required.
        MigratePortfolioGearboxSeries(graph);
        MigratePortfolioMotorSeries(graph);
    }

    public void DoFinalizeMigration(IGraph graph)
    {
        //Finalizing is not required for temporary options.
    }

    private static void DeleteLineModulesFromDcLinksWithoutAxes(IGraph graph)
    {
        // ToArray captures the DC links before line modules are removed from the graph during the
        // loop.
        var dcLinkList = graph.GetExtensibleGroups()!.Where(d => d.Type is DcLinkGroupType).ToArray();
        foreach (var dcLinkGroup in dcLinkList)
        {
            var countAxes = dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Count();
            // Only DC links with no axis connection lose their line module; DC links that still
            // feed an axis keep theirs.
            if (countAxes == 0)
            {
                // Only the first line module found is removed, so a second one on the same DC link
                // would remain.
                var lineModule = dcLinkGroup.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString());
                if (lineModule is not null)
                {
                    graph.Remove(lineModule);
                } // LineModule exists
            } // No axis connected
        } // for each DClink
    }

    private static void CleanupAssumedFc(IGraph graph)
    {
        var freqConverters = graph.GetDevices().Where(device =>
            device.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) ||
            device.DeviceType.Equals(DriveSystemDeviceType.GetInstance()) ||
            device.DeviceType.Equals(AlienMotorDeviceType.GetInstance()));

        foreach (var freqConverter in freqConverters)
        {
            CleanupAssumedFcInSingleContainer(freqConverter);
        }

        var axisList = graph.GetExtensibleGroups(AxisGroupType.GetInstance())!;
        foreach (var axis in axisList)
        {
            CleanupAssumedFcInSingleContainer(axis);
        }
    }

    private static void CleanupAssumedFcInSingleContainer(IPropertyContainer container)
    {
        var freqConvId = container.RestoreInt(AssumedFreqConvIdProperty);
        // The property is removed only when an int value is stored, so containers without it are
        // left untouched.
        if (freqConvId is not null)
        {
            container.RemoveProperty(AssumedFreqConvIdProperty);
        }
    }

    #region Portfolio series changes
    /// <summary>
    /// Gearbox series update cases:
    /// 1) The Innomotics 2KJ8 gearbox series was removed. We can migrate it to other 2KJ8 series.
    /// We can simply replace the series id but that is not user friendly.
    /// Because this series is not supported in a mixed system with other series, we change it to this series.
    /// 2) #2 Some series will change to other IDs and will also change the separator in the name from "-" to " ".
    /// </summary>
    private void MigratePortfolioGearboxSeries(IGraph graph)
    {
        // Gearbox options are handled per axis; each axis stores its own JSON list.
        var axisList = graph.GetExtensibleGroups(AxisGroupType.GetInstance())!;

        foreach (var axis in axisList)
        {
            // restore could have returned 2,3 previous options
            var possibleOptions =
                JsonConvert.DeserializeObject<List<PossibleOptionBase>>(axis.GetProperty(GearboxOptionsProperty));

            var newPossibleOptions = new List<PossibleOptionBase>();
            var converter = new BaseListSerializer<PossibleOptionBase>();

            // update series name and series id
            foreach (var option in possibleOptions!)
            {
                // replace old series name in already created axis
                var intersectSeriesIds = option.SeriesIds.Intersect(_gearboxDictionary.Keys);
                // When an option's series ids match the table, the first matching id decides the
                // new name. Ids 1000 and 1001 both map to the same name, so two options can end up
                // merged.
                if (intersectSeriesIds.Any())
                {
                    // replace series name
                    option.Name = _gearboxDictionary[intersectSeriesIds.First()];
                }

                // Options are merged by name after the rename. Example: options with ids [1000]
                // and [1001] become one option with ids [1000, 1001].
                var existingOption = newPossibleOptions.FirstOrDefault(x => x.Name == option.Name);
                if (existingOption == null)
                {
                    // Add non-existent option
                    newPossibleOptions.Add(option);
                }
                else
                {
                    // Migrate existing option to option that already exists in the options list
                    var newSeriesIds = existingOption.SeriesIds.Union(option.SeriesIds).ToList();
                    newSeriesIds.Sort();
                    // The merged option keeps the checked state of the option that came first. It
                    // is appended at the end, so the list order can change.
                    newPossibleOptions.Add(new(option.Name, newSeriesIds, existingOption.IsChecked));
                    newPossibleOptions.Remove(existingOption);
                }
            }

            // store migrated list of options
            var propVal = JsonConvert.SerializeObject(newPossibleOptions, converter);
            // The whole list is serialized again with BaseListSerializer and replaces the old
            // property value.
            axis.SetProperty(GearboxOptionsProperty, propVal);
        }
    }

    private void MigratePortfolioMotorSeries(IGraph graph)
    {
        var axisList = graph.GetExtensibleGroups(AxisGroupType.GetInstance())!;

        foreach (var axis in axisList)
        {
            // restore could have returned 2,3 previous options
            var possibleMotorOptions =
                JsonConvert.DeserializeObject<List<PossibleOptionBase>>(axis.GetProperty(MotorOptionsProperty));

            var newPossibleOptions = new List<PossibleOptionBase>();
            var converter = new BaseListSerializer<PossibleOptionBase>();

            // update series name and series id
            foreach (var option in possibleMotorOptions!)
            {
                // replace old series name in already created axis
                var intersectSeriesIds = option.SeriesIds.Intersect(_motorseriesDictionary.Keys);
                // Several old motor series ids map to one new name, for example 600 and 601, so
                // their options collapse into one.
                if (intersectSeriesIds.Any())
                {
                    // replace series name
                    option.Name = _motorseriesDictionary[intersectSeriesIds.First()];
                }

                var existingOption = newPossibleOptions.FirstOrDefault(x => x.Name == option.Name);
                if (existingOption == null)
                {
                    // Add non-existent option
                    newPossibleOptions.Add(option);
                }
                else
                {
                    // Migrate existing option to option that already exists in the options list
                    var newSeriesIds = existingOption.SeriesIds.Union(option.SeriesIds).ToList();
                    newSeriesIds.Sort();
                    // Same merge rule as for gearboxes: sorted union of ids, and the checked state
                    // of the earlier option.
                    newPossibleOptions.Add(new(option.Name, newSeriesIds, existingOption.IsChecked));
                    newPossibleOptions.Remove(existingOption);
                }
            }

            // store migrated list of options
            var propVal = JsonConvert.SerializeObject(newPossibleOptions, converter);
            axis.SetProperty(MotorOptionsProperty, propVal);
        }
    }

    // renames Eagle Line motor devices and their ProductFamilyBasetype
    internal void MigrateMotorDeviceNames(IGraph graph)
    {
        var motors = graph.GetDevices()
            .Where(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));

        foreach (var motor in motors)
        {
            string nameOfMotor = motor.GetName();
            // The match ignores case, and every occurrence of the Eagle Line name is replaced
            // within the device name.
            if (nameOfMotor.Contains(DeviceNameInnomoticsEagle, StringComparison.OrdinalIgnoreCase))
            {
                motor.SetName(nameOfMotor.Replace(DeviceNameInnomoticsEagle, "Innomotics 2KJ3 - North American market", StringComparison.OrdinalIgnoreCase));
            }

            //Migrate old types, to be removed from SerializationHelperCommons
            var legacyTypeProductFamily =
                SerializationHelperCommons.RestoreString(motor, LegacyMotorPropName_ProductFamilyBasetype);

            // nameOfMotor holds the name read before the rename, so the product family is
            // rewritten only for motors that had the Eagle Line name.
            if (!string.IsNullOrEmpty(legacyTypeProductFamily) &&
                nameOfMotor.Contains(DeviceNameInnomoticsEagle, StringComparison.OrdinalIgnoreCase))
            {
                SerializationHelperCommons.StoreString(motor, LegacyMotorPropName_ProductFamilyBasetype,
                    legacyTypeProductFamily.Replace(DeviceNameInnomoticsEagle, "Innomotics 2KJ3 - North American market",
                        StringComparison.OrdinalIgnoreCase));
            }
        }
    }

    #endregion
}
