/*
 * Flags soft-started IEC feeders from projects saved before 2022.02 so that the user is asked to
 * recalculate their control devices. NeedsMigration compares only the source version and returns
 * no message. Migrate finds feeders whose associated load is motor soft started and skips
 * control-device groups already stamped with the current plugin version name. For each remaining
 * group, it writes a persisted status onto every device and reports the group for a version
 * update.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp4Upd1Migrator : IProjectMigrator
    {
        /// <summary>
        /// This fixed id is given to every status written by this migrator.
        /// </summary>
        private static readonly Guid m_InvalidateSoftStarterControldevicesGuid = new("F8847747-DE1A-457A-89AE-21372CF5EBB2");

        /// <summary>
        /// Only versions strictly below this value migrate; a project saved at 2022.02 itself is
        /// not changed.
        /// </summary>
        public Version TstVersionAtFp4Upd1 { get; } = new Version("2022.02");

        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

        public BeforeFp4Upd1Migrator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec)
        {
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            bool needsMigration = false;
            if (sourceVersion < TstVersionAtFp4Upd1)
            {
                needsMigration = true;
            }

            return new VersionMigrationNeededResult
            {
                NeedsMigration = needsMigration,
            };
        }

        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            MigrateSoftStartedLoadfeeders(graph, objectsToUpdateVersionInfo);
        }

        private void MigrateSoftStartedLoadfeeders(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            IEnumerable<IReadOnlyExtensibleGroup> controlDevicesGroups = m_MainCircuitEnvironmentIec.GetFeeders(graph).Where(feeders => feeders.AssociatedLoad.LoadType == CPD.Common.CpdElectricalLoadType.MotorSoftStarted)
                .Select(feeder => feeder.ControlDevicesGroup);

            foreach (IReadOnlyExtensibleGroup controlDevicesGroup in controlDevicesGroups)
            {
                // Control groups already stamped with the current version name are left untouched,
                // which stops a repeated run from writing the statuses again.
                if (controlDevicesGroup.GetProperty(Constants.CpdPluginVersionNameKey) != CpdPluginBase.VersionName)
                {
                    MigrateSoftStaratedLoadFeeder(graph, objectsToUpdateVersionInfo, controlDevicesGroup);
                }
            }
        }

        /// <summary>
        /// Overwrites each device's MigrationObjectStatuses property with a one-element array. The
        /// status is an Info result that cannot be hidden and navigates to the controls group. The
        /// group itself is reported once after the loop, even if it holds no devices.
        /// </summary>
        private static void MigrateSoftStaratedLoadFeeder(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo, IReadOnlyExtensibleGroup controlDevicesGroup)
        {
            foreach (IReadOnlyDevice device in controlDevicesGroup.GetDevices())
            {
                var oldControlDevicesStatus = new PersistedProjectTreeStatus(m_InvalidateSoftStarterControldevicesGuid)
                {
                    NameTextId = "DeviceNotFittingControlDevicesWarningTitle",
                    DescriptionTextId = "DeviceNotFittingControlDevicesWarningMessage",
                    SuggestionTextId = "RecalculateSuggestion",
                    ResultType = CalculationResultType.Info,
                    RequestedNavigationTarget = controlDevicesGroup.Id,
                    CanBeHidden = false,
                };

                string serializedChangeStatus = Serializer.Instance.Serialize(new[] { oldControlDevicesStatus });
                graph.GetWriter(device).SetProperty(Constants.MigrationObjectStatuses, serializedChangeStatus);
            }
            objectsToUpdateVersionInfo.Add(graph.GetWriter(controlDevicesGroup));
        }
    }
}
