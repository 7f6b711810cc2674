// The host's status service: pending state addressed by device or group (it keys results by element id), and persisted statuses.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    public static class StatusCalculationServiceExtensions
    {
        public static void SetPending(this IStatusCalculationService service, IReadOnlyGroup group, Guid ruleId)
            => service.SetPending(group.Id, ruleId);

        public static void SetPending(this IStatusCalculationService service, IReadOnlyDevice device, Guid ruleId)
            => service.SetPending(device.Id, ruleId);

        /// <summary>
        /// Shows the status on the element and keeps it in the element's stored statuses (replacing one
        /// with the same guid), so that it is shown again after the project is reopened. An Ok status
        /// removes the stored one.
        /// </summary>
        public static void UpdatePersistentResult(this IStatusCalculationService service, IPropertyContainer element, PersistedProjectTreeStatus status)
        {
            var stored = element.GetProperty(Constants.MigrationObjectStatuses);
            var statuses = string.IsNullOrEmpty(stored)
                ? new List<PersistedProjectTreeStatus>()
                : Serializer.Instance.Deserialize<List<PersistedProjectTreeStatus>>(stored) ?? new List<PersistedProjectTreeStatus>();
            statuses.RemoveAll(s => s.Guid == status.Guid);
            if (status.ResultType != CalculationResultType.Ok)
            {
                statuses.Add(status);
            }

            if (statuses.Any())
            {
                element.SetProperty(Constants.MigrationObjectStatuses, Serializer.Instance.Serialize(statuses));
            }
            else
            {
                element.RemoveProperty(Constants.MigrationObjectStatuses);
            }

            service.UpdateResult((element as IReadOnlyAccessor)?.Id, status.Guid, status);
        }
    }
}
