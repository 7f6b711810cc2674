/*
 * Turns sizer calculation results and item notes into the message rows that reports print. Status
 * messages are fetched per device, filtered and optionally ordered, then split into three buckets
 * by GroupMessages. GenerateDeviceMessages flattens those buckets into labelled rows with rendered
 * icons. GenerateItemNotes then appends one row per noted group or device found by a recursive
 * walk of the accessor tree.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;

using Cyravex.Plugin;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.PrintingModule.Helpers
{
    public static class DataSourceHelper
    {
        public static IEnumerable<StatusMessage> GetStatusMessages(string deviceId, ISizerStatusCalculationService statusCalculationService)
        {
            return GetStatusMessages(deviceId, statusCalculationService, true);
        }
        /// <summary>
        /// Returns an empty sequence when the device id is null or empty or no service is given.
        /// Messages with result type None are dropped, and ordering, when asked, sorts from the
        /// highest result type value down.
        /// </summary>
        public static IEnumerable<StatusMessage> GetStatusMessages(string deviceId, ISizerStatusCalculationService statusCalculationService, bool orderMessages)
        {
            if (string.IsNullOrEmpty(deviceId) || statusCalculationService == null)
            {
                return Enumerable.Empty<StatusMessage>();
            }
            var messages = statusCalculationService.GetMessagesDirect(deviceId).Where(x => x.ResultType != CalculationResultType.None);
            return orderMessages
                ? messages.OrderByDescending(x => x.ResultType) ?? Enumerable.Empty<StatusMessage>()
                : messages;
        }
        /// <summary>
        /// Splits messages into three lists in a fixed order: Error and Success together, then
        /// Warning, then every other type. The conditions do not overlap, so each message lands in
        /// exactly one list and callers can index the result 0, 1, 2.
        /// </summary>
        public static IList<StatusMessage>[] GroupMessages(List<StatusMessage> messages)
        {
            var errorMessages = messages.FindAll(x => x.ResultType is CalculationResultType.Error or CalculationResultType.Success).ToList();
            var warningMessages = messages.FindAll(x => x.ResultType == CalculationResultType.Warning).ToList();
            var otherMessages = messages.FindAll(x => x.ResultType is not CalculationResultType.Error and not CalculationResultType.Success and not CalculationResultType.Warning).ToList();
            var groupedMessages = new[]
            {
                errorMessages,
                warningMessages,
                otherMessages,
            };
            return groupedMessages;
        }
        /// <summary>
        /// Collects id to name and notes pairs for the group itself, then its subgroups
        /// recursively, then its direct devices, skipping items with blank notes. Subgroup ids
        /// already present are not added again. A non-group accessor yields an empty dictionary,
        /// which ends the recursion.
        /// </summary>
        private static Dictionary<string, (string name, string notes)> CollectNotes(IReadOnlyAccessor accessor)
        {
            var items = new Dictionary<string, (string name, string notes)>();

            if (accessor is not IReadOnlyExtensibleGroup group)
            {
                return items;
            }
            if (!string.IsNullOrWhiteSpace(group.ItemNotes))
            {
                items.Add(group.Id, (group.GetName(), group.ItemNotes));
            }
            // Subgroups
            foreach (var sub in group.GetGroups())
            {
                foreach (var kvp in CollectNotes(sub))
                {
                    if (!items.ContainsKey(kvp.Key))
                    {
                        items.Add(kvp.Key, kvp.Value);
                    }
                }
            }

            // Devices
            foreach (var dev in group.GetDevices())
            {
                if (!string.IsNullOrWhiteSpace(dev.ItemNotes))
                {
                    items.Add(dev.Id, (dev.GetName(), dev.ItemNotes));
                }
            }

            return items;
        }
        /// <summary>
        /// Flattens the buckets in their given order into rows labelled with the source's name,
        /// each with an icon for its result type rendered at the given resolution. Duplicates are
        /// found by message text, not by source: if two devices report the same text, only the
        /// first one, from the earliest bucket, is kept.
        /// </summary>
        public static IList<DeviceStatusMessage> GenerateDeviceMessages(IList<StatusMessage>[] messages, double defaultResolution, IFormatHelper formatHelper)
        {
            var ids = new HashSet<string>();
            var deviceItems = new List<DeviceStatusMessage>();
            foreach (var items in messages)
            {
                foreach (var message in items)
                {
                    if (string.IsNullOrEmpty(message?.Message))
                    {
                        continue;
                    }
                    if (ids.Contains(message.Message))
                    {
                        continue;
                    }
                    deviceItems.Add(new DeviceStatusMessage
                    {
                        Label = message.Source.GetName(),
                        Details = message.Message,
                        Icon = formatHelper.RenderToByteArray(
                            () => formatHelper.GetIcon(message.ResultType),
                            defaultResolution)
                    });
                    ids.Add(message.Message);
                }
            }
            return deviceItems;
        }
        /// <summary>
        /// Extension that appends one row per collected note, each with the same note icon, to the
        /// given list and returns that same list. For a non-group accessor the list comes back
        /// unchanged.
        /// </summary>
        public static IList<DeviceStatusMessage> GenerateItemNotes(this IList<DeviceStatusMessage> list, IReadOnlyAccessor accessor, double defaultResolution, IFormatHelper formatHelper)
        {
            if (accessor is not IReadOnlyExtensibleGroup)
            {
                return list;
            }
            foreach (var kvp in CollectNotes(accessor))
            {
                list.Add(new DeviceStatusMessage
                {
                    Label = kvp.Value.name,
                    Details = kvp.Value.notes,
                    Icon = formatHelper.RenderToByteArray(() => formatHelper.GetImage("ID_iconAxisNote20x20_big"), defaultResolution),
                });
            }
            return list;
        }
    }
}
