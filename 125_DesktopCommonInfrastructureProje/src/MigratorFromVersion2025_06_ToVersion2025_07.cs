/*
 * Migrates a project from the 2025_06 layout to the 2025_07 layout in two passes, run in this
 * order by DoMigration. First, for each axis group, it deserializes the JSON list of frequency
 * converter options and renames options whose series IDs appear in the rename table. Options that
 * then share a name are merged into one entry with a sorted union of series IDs, and the list is
 * written back. Second, for each rotary motor whose group stores the converter duty motor
 * solution, it deletes the motor's pole, speed and frequency selection. DoFinalizeMigration does
 * nothing.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Motor.DomainModel.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.ProjectMigration.V2025_06VersionObjects;
using Newtonsoft.Json;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2025_06_ToVersion2025_07 : IMigrationStep
    {
        #region Portfolio Frequency converter series changes

        // Frequency converter series that changed since 2025_06 version
        private readonly Dictionary<int, string> _FrequencyConverterSeriesDictionary = new()
        {
            { 72250, "SINAMICS G220 Clean Power" }
        };

        // FrequencyConverter options property holding the series names
        private const string FrequencyConverterOptionsProperty = "FrequencyConverterOptions";

        #endregion

        /// <summary>
        /// Read from the motor's group, not from the motor device itself.
        /// </summary>
        private const string AxisMotorSolutionProperty = "MotorSolution";
        /// <summary>
        /// Stored on the motor device, and removed there for converter duty motors.
        /// </summary>
        private const string MotorPoleSpeedFrequencyProperty = "PoleSpeedFrequencySelection";

        public void DoMigration(IGraph graph)
        {
            // Guards the graph before either pass reads it.
            Precondition.IsNotNull(graph, nameof(graph));

            // The two passes touch different properties, so neither depends on the other's result.
            MigrateFrequencyConverterPortfolioName(graph);
            MigrateConverterDutyMotorDimSpec(graph);
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            //Finalizing is not required for temporary options.
        }

        private void MigrateFrequencyConverterPortfolioName(IGraph graph)
        {
            // The null-forgiving operator assumes the axis query returns a collection.
            var axisList = graph.GetExtensibleGroups(AxisGroupType.GetInstance())!;

            foreach (var axis in axisList)
            {
                // restore could have returned 2,3 previous options
                var possibleFrequencyConvOptions =
                    JsonConvert.DeserializeObject<List<PossibleOptionBase>>(
                        axis.GetProperty(FrequencyConverterOptionsProperty));

                // Results go into a fresh list so entries can be merged and removed while the
                // deserialized list is still being iterated.
                var newPossibleOptions = new List<PossibleOptionBase>();
                // Passed to Json.NET as a converter when the rebuilt list is serialized.
                var converter = new BaseListSerializer<PossibleOptionBase>();

                // update series name and series id
                foreach (var option in possibleFrequencyConvOptions!)
                {
                    // replace old series name in already created axis
                    var intersectSeriesIds = option.SeriesIds.Intersect(_FrequencyConverterSeriesDictionary.Keys);
                    // When several IDs match, the name comes from the first match in the option's
                    // own order.
                    if (intersectSeriesIds.Any())
                    {
                        // replace series name
                        option.Name = _FrequencyConverterSeriesDictionary[intersectSeriesIds.First()];
                    }

                    // Names are compared with ==, so matching is ordinal and case-sensitive, and
                    // each name ends up at most once in the new list.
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
                        // Sorting makes the merged ID list ascending, whatever order the two
                        // inputs had.
                        newSeriesIds.Sort();
                        // Example: a stored entry {72250, 3} is checked and an incoming entry with
                        // IDs {72250} gets the same name. The union {72250, 3} is sorted to {3,
                        // 72250}, and the merged entry keeps the stored entry's checked state.
                        // Because it is appended and the old entry removed, it moves to the end of
                        // the list.
                        newPossibleOptions.Add(new(option.Name, newSeriesIds, existingOption.IsChecked));
                        newPossibleOptions.Remove(existingOption);
                    }
                }

                // store migrated list of options
                var propVal = JsonConvert.SerializeObject(newPossibleOptions, converter);
                // Written back for every axis, even when no option changed.
                axis.SetProperty(FrequencyConverterOptionsProperty, propVal);
            }
        }

        private void MigrateConverterDutyMotorDimSpec(IGraph graph)
        {
            // Only rotary motor devices are examined; other motor device types are left untouched.
            var motors = graph.GetDevices()
                .Where(device =>
                    device.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));

            foreach (var motor in motors)
            {
                // check if motor is converter duty motor
                var selectedMotorSolution =
                    motor.GetGroup().RestoreEnum<LegacyMotorSolution>(AxisMotorSolutionProperty);

                // A group with no stored solution restores as null and is skipped.
                if (selectedMotorSolution is not null &&
                    selectedMotorSolution == LegacyMotorSolution.ConverterDutyMotor)
                {
                    //then remove PoleSpeedFrequencySelection for this motor which was used in the converter duty motor path
                    var polespeedFrequencySelection =
                        motor.RestoreEnum<PoleSpeedFrequencySelection>(MotorPoleSpeedFrequencyProperty);

                    // The enum is deleted only when the motor actually stored a value.
                    if (polespeedFrequencySelection != null)
                    {
                        motor.DeleteEnum(MotorPoleSpeedFrequencyProperty);
                    }
                }
            }
        }
    }
}
