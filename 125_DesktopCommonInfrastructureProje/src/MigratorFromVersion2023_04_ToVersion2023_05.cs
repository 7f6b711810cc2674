/*
 * Migrates a project graph from 2023_04 to 2023_05. DoMigration gives every axis group load
 * distribution properties and extends each DC link's power group list, so it has an entry for
 * every power group id used on its axis connections. DoFinalizeMigration afterwards deletes an
 * obsolete base type string from frequency converter devices.
 */
using Shared.Common.Infrastructure.PropertyNames.Axis;
using Shared.Common.Infrastructure.PropertyNames.DcLink;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Axis.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.Significance;
using System.Linq;
using FrequencyConverterDeviceType = Desktop.Converter.PlugIn.Types.FrequencyConverter.FrequencyConverterDeviceType;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Migration for Release 2023_04 -> 2023_05
    /// </summary>
    public sealed class MigratorFromVersion2023_04_ToVersion2023_05 : IMigrationStep
    {
        public void DoMigration(Cyravex.Plugin.IGraph graph)
        {
            Precondition.IsNotNull(graph);

            MigrateLoadDistribution(graph);

            RepairWronglyMigratedPowerGroups(graph);
        }

        public void DoFinalizeMigration(Cyravex.Plugin.IGraph graph)
        {
            CleanUpFreqConvDevices(graph);
        }

    #region Load distribution
        private static void MigrateLoadDistribution(Cyravex.Plugin.IGraph graph)
        {
            foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToArray())
            {
                // An empty or missing group drive value leads to defaults: no group drive, one
                // motor and a maximum load distribution of 100.0.
                string groupDriveValue = axis.GetProperty(AxisGraphPropertyNames.GroupDriveSelection);

                if (string.IsNullOrEmpty(groupDriveValue))
                {
                    axis.StoreBool(AxisGraphPropertyNames.GroupDriveSelection, false);
                    axis.StoreInt(AxisGraphPropertyNames.NumberOfMotors, 1);
                    axis.StoreSZDouble(AxisGraphPropertyNames.MaxLoadDistribution, new SZDouble(100.0));
                }
                else
                {
                    //If group drive is already selected, then the number of motors was read using SZDouble.
                    SZDouble numberOfMotors = axis.RestoreSZDouble(AxisGraphPropertyNames.NumberOfMotors) ?? new SZDouble(1);
                    // The cast truncates, e.g. a stored 2.0 gives 2 and 2.7 would also give 2; a
                    // missing value becomes 1. The result is rewritten as an int under the same
                    // name.
                    axis.StoreInt(AxisGraphPropertyNames.NumberOfMotors, (int)numberOfMotors.Value);
                    
                }
            }
        }
    #endregion Load distribution

    #region Power distribution
    /// <summary>
    /// Due to a bug with PowerGroupInfoStorage the Migration from 2023_03 to 2023_04
    /// may have added the PowerGroupInfo to the end of the list instead of a 
    /// fixed position that is aligned with the axis property, PowerGroupId
    /// </summary>
    private static void RepairWronglyMigratedPowerGroups(Cyravex.Plugin.IGraph graph)
        {
            foreach (var dcLink in graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToList())
            {
                // fix wrong migration: There are fewer PowerGroupInfo objects than Powergroups assigned
                var powerGroups = dcLink
                    .RestoreListJson<PowerGroupInfoStorage>(DcLinkGraphPropertyNames.DcLinkPowerGroups);
                var connectionWrapper = new LogicalConnectionWrapper(dcLink, LogicalConnectionGuids.DcLinkAxisConnection);
                // Max over nullable ints skips nulls and returns null when there are no
                // connections or none carries a power group id.
                var maxPowerGroup = connectionWrapper.GetConnections().Select(x => x.RestoreInt(DcLinkGraphPropertyNames.AxisAssignmentPowerGroupId)).Max();

                // Skipped when no id is assigned or the list already ends at the highest id, e.g.
                // three entries with a maximum id of 2.
                if (maxPowerGroup == null || powerGroups.Count - 1 == maxPowerGroup)
                    continue;
                // Example: one stored entry and a maximum id of 3 appends entries with ids 1, 2
                // and 3, each with default factors and total power rating. If the list is already
                // longer than the maximum id plus one, nothing is appended, but the list is still
                // stored.
                for (int i = powerGroups.Count; i <= maxPowerGroup; i++)
                {
                    powerGroups.Add(new PowerGroupInfoStorage(i, PowerFactorsStorage.DefaultFactors, PowerCalculationMethod.TotalPowerRating));
                }

                dcLink.StoreListJson(DcLinkGraphPropertyNames.DcLinkPowerGroups, powerGroups);
            }
        }
        #endregion Power distribution

        #region Frequency converter remove obsolete base type property

        private static void CleanUpFreqConvDevices(Cyravex.Plugin.IGraph graph)
        {
            var freqConvDeviceType = FrequencyConverterDeviceType.GetInstance();
            var freqConvDevices = graph.GetDevices()
                .Where(device => device.DeviceType.Equals(freqConvDeviceType));

            foreach (var freqConvDevice in freqConvDevices)
            {
                // This runs in the finalize pass, so the base type string is still present while
                // DoMigration runs.
                freqConvDevice.DeleteString("OrdNmb_Basetype");
            }
        }
        #endregion Frequency converter remove obsolete base type property

    }
}
