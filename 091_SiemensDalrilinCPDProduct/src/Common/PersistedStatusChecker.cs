/*
 * Restores status results that are stored as properties on graph elements into the status
 * calculation service. Each device and each extensible group is checked for two properties,
 * migration statuses and persisted statuses. Each non-empty one is deserialized as an array of
 * PersistedProjectTreeStatus and fed entry by entry to UpdateResult, keyed by the entry's Guid. A
 * property that fails to be read is logged and skipped, so one bad element does not stop the rest.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using System;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public class PersistedStatusChecker : IPersistedStatusChecker
    {
        private readonly IStatusCalculationService m_StatusCalculationService;

        public PersistedStatusChecker(IStatusCalculationService statusCalculationService)
        {
            m_StatusCalculationService = statusCalculationService;
        }

        public void CheckForPersistedStatusMessages(IReadOnlyGraph? graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            CheckForPersistedStatusMessages(graph.GetDevices());
            CheckForPersistedStatusMessages(graph.GetExtensibleGroups());
        }

        private void CheckForPersistedStatusMessages(IEnumerable<IReadOnlyPropertyContainer> elements)
        {
            foreach (var element in elements)
            {
                var prop = element.GetProperty(Constants.MigrationObjectStatuses);
                // The two properties are applied independently, so one element may contribute
                // statuses from both.
                if (!string.IsNullOrEmpty(prop))
                {
                    ApplyPersistedStatus(element, prop);
                }

                var status = element.GetProperty(Constants.PersistedStatuses);
                if (!string.IsNullOrEmpty(status))
                {
                    ApplyPersistedStatus(element, status);
                }
            }
        }

        private void ApplyPersistedStatus(IReadOnlyPropertyContainer element, string migrationStatusesString)
        {
            try
            {
                var migrationStatuses =
                    Serializer.Instance.Deserialize<PersistedProjectTreeStatus[]>(migrationStatusesString);
                foreach (var status in migrationStatuses)
                {
                    // Elements that are neither a device nor a group are passed over without
                    // error.
                    if (element is IReadOnlyDevice device)
                    {
                        m_StatusCalculationService.UpdateResult(device, status.Guid, status);
                    }
                    else if (element is IReadOnlyGroup group)
                    {
                        m_StatusCalculationService.UpdateResult(group, status.Guid, status);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged rather than thrown, and statuses already applied before the
                // failure stay in place.
                CPDLogger.Error(e, $"Error on reading migration status for {element}");
            }
        }
    }
}
