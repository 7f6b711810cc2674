/*
 * Migrates project data from the 2022_04 layout to 2022_05 by walking every axis group in the
 * graph. For each axis, a CableMigrationHelper rewrites the cable solutions and the stored
 * HasAnyMotorLimitForVectorControl flag is deleted. A second pass then visits only the axes whose
 * stored MotorOptions JSON has a checked option containing series 400. Those axes either lose all
 * series-400 motor options, or, when their rotary motor device has ProdFam_Basetype "SIMOTICS M -
 * 1PH1", keep only those options, switch MotorSolution to ConverterDutyMotor and filter their
 * frequency converter options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2022_03VersionObjects;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2022_04_ToVersion2022_05 : IMigrationStep
    {
        private const int Motor1Ph1Id = 400;
        private const string HasAnyMotorLimitForVectorControl = "HasAnyMotorLimitForVectorControl";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            // ToArray copies the axis groups into a fixed array before any axis is changed, so the
            // loop does not enumerate the graph while the cable helper edits it.
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToArray())
            {
                CableMigrationHelper cableMigrationHelper = new CableMigrationHelper(axis);
                cableMigrationHelper.MigrateCableSolutions();
                RemoveFlagHasAnyMotorLimitForVectorControl(axis);
            }

            // Runs once, after every axis has been through the cable pass, and queries the axis
            // groups again rather than reusing the array above.
            Migrate1PH1OnPortfolio(graph);
        }

        private void RemoveFlagHasAnyMotorLimitForVectorControl(IExtensibleGroup axis)
        {
            SerializationHelperCommons.DeleteBool(axis, HasAnyMotorLimitForVectorControl);
        }

        private void Migrate1PH1OnPortfolio(IGraph graph)
        {
            // The filter deserializes MotorOptions once to test the axis, and the body
            // deserializes it again; only the second list is edited and stored.
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).Where(HasChecked1PH1))
            {
                List<PossibleOptionBase> motorOptions = GetMotorOptions(axis);
                // Example: an axis with a checked series-400 option but no motor device, or a
                // motor whose base type is any other text, loses every option containing 400.
                if (ShouldRemove1PH1FromPossibleSelections(axis))
                {
                    motorOptions.RemoveAll(option => option.SeriesIds.Contains(Motor1Ph1Id));
                }
                else // else select only 1PH1
                {
                    SerializationHelperCommons.StoreEnum(axis, "MotorSolution", MotorSolution.ConverterDutyMotor);
                    // Keeps an option whose SeriesIds is [400, 401] and drops one whose SeriesIds
                    // is [300], so the axis offers only 1PH1 motors.
                    motorOptions.RemoveAll(option => !option.SeriesIds.Contains(Motor1Ph1Id));
                    RemoveNotCompatibleFrequencyConverters(axis);
                }

                // Writes the edited list in both branches, even when it has become empty, which is
                // stored as an empty JSON array.
                StoreMotorSeries(axis, motorOptions);
            }
        }

        private bool HasChecked1PH1(IExtensibleGroup axis)
        {
            // Only checked options count: an unchecked option containing series 400 does not
            // select the axis for this migration.
            return GetMotorOptions(axis)
                .Where(s => s.IsChecked)
                .Any(s => s.SeriesIds.Contains(Motor1Ph1Id));
        }

        /// <summary>
        /// Returns an empty list for a missing or empty string and for the JSON literal null;
        /// malformed JSON is not caught here, so Json.NET's exception leaves the migration.
        /// </summary>
        private List<PossibleOptionBase> GetMotorOptions(IExtensibleGroup axis)
        {
            string moorOptionsData = SerializationHelperCommons.RestoreString(axis, "MotorOptions");
            if (string.IsNullOrEmpty(moorOptionsData))
            {
                return new List<PossibleOptionBase>();
            }

            List<PossibleOptionBase> motorOptions = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(moorOptionsData);
            if (motorOptions == null)
            {
                return new List<PossibleOptionBase>();
            }

            return motorOptions;
        }

        private bool ShouldRemove1PH1FromPossibleSelections(IExtensibleGroup axis)
        {
            string motorDeviceTypeId = Motor.PlugIn.Types.RotaryMotorDeviceType.SizerDeviceTypeId.ToString();
            IDevice? motorDevice = axis.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == motorDeviceTypeId);
            // The 1PH1 motor is kept only when a motor device exists and its ProdFam_Basetype
            // equals the exact string; any other value, including an absent one, removes it.
            return motorDevice == null || SerializationHelperCommons.RestoreString(motorDevice, "ProdFam_Basetype") != "SIMOTICS M - 1PH1";
        }

        private void RemoveNotCompatibleFrequencyConverters(IExtensibleGroup axis)
        {
            string? frequenceConverters = SerializationHelperCommons.RestoreString(axis, "FrequencyConverterOptions");
            if (string.IsNullOrEmpty(frequenceConverters))
            {
                return;
            }

            // FrequencyConverterOptions is expected to hold a JSON list; a missing value or a JSON
            // "null" leaves the stored options untouched.
            List<PossibleOptionBase>? fqConverterOptions = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(frequenceConverters);
            if (fqConverterOptions == null)
            {
                return;
            }

            // Keeps only converter options whose SeriesIds contain 80702 and writes the result
            // back under the same key.
            fqConverterOptions!.RemoveAll(converter => !converter.SeriesIds.Contains(80702));
            frequenceConverters = JsonConvert.SerializeObject(fqConverterOptions);
            SerializationHelperCommons.StoreString(axis, "FrequencyConverterOptions", frequenceConverters);
        }

        private void StoreMotorSeries(IPropertyContainer axis, IEnumerable<PossibleOptionBase> motorSeries)
        {
            string newMotorSeries = JsonConvert.SerializeObject(motorSeries);
            SerializationHelperCommons.StoreString(axis, "MotorOptions", newMotorSeries);
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            // Do nothing here
        }
    }
}
