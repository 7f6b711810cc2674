using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.Helpers;

/// <summary>
///     The <see cref="DataCollectorHelper" />
///     Provider helper methods for retrieving printable information from a SIZER Device.
/// </summary>
public static class DataCollectorHelper
{
    /// <summary>
    ///     Gets the status messages for a given device.
    /// </summary>
    /// <param name="deviceId">The device identifier.</param>
    /// <param name="statusCalculationService">The status calculation service.</param>
    /// <returns>A collection that can be optionally ordered <see cref="IEnumerable{StatusMessage}" />.</returns>
    public static IEnumerable<StatusMessage> GetStatusMessages(string deviceId,
        IStatusCalculationService statusCalculationService)
    {
        return GetStatusMessages(deviceId, statusCalculationService, true);
    }

    /// <summary>
    ///     Gets the status messages for a given device. Enables using an additional order.
    /// </summary>
    /// <param name="deviceId">The device identifier.</param>
    /// <param name="statusCalculationService">The status calculation service.</param>
    /// <param name="orderMessages">if set to <c>true</c> will return a descending from <see cref="CalculationResultType" />.</param>
    /// <returns>A collection that can be optionally ordered <see cref="IEnumerable{StatusMessage}" />.</returns>
    public static IEnumerable<StatusMessage> GetStatusMessages(string deviceId,
        IStatusCalculationService statusCalculationService, bool orderMessages)
    {
        // A null device id yields no messages without calling the service.
        if (deviceId == null)
        {
            return Enumerable.Empty<StatusMessage>();
        }

        // A null service also yields an empty sequence through the fallbacks below; messages of
        // type None are always removed.
        var statusMessages = statusCalculationService
            ?.GetMessagesDirect(deviceId)
            .Where(x => x.ResultType != CalculationResultType.None);

        if (orderMessages)
        {
            // Descending order places higher result types first, which relies on the numeric order
            // of the enum members.
            var orderedStatusMessages = statusMessages?
                .OrderByDescending(x => x.ResultType);
            return orderedStatusMessages ?? Enumerable.Empty<StatusMessage>();
        }

        return statusMessages ?? Enumerable.Empty<StatusMessage>();
    }

    /// <summary>
    ///     Groups a collection of status messages.
    /// </summary>
    /// <param name="messages">The collection of status messages to be grouped.</param>
    /// <returns>An array containing lists of status messages grouped by type.</returns>
    /// <remarks>
    ///     The returned array contains three lists representing different status message groups based on their
    ///     <see cref="CalculationResultType" />.
    ///     The first list in the array contains messages of type <see cref="CalculationResultType.Warning" /> or
    ///     <see cref="CalculationResultType.Error" />.
    ///     The second list contains messages of type <see cref="CalculationResultType.Info" />.
    ///     The third list contains all other messages that don't fit the types mentioned above.
    /// </remarks>
    public static IList<StatusMessage>[] GroupMessages(List<StatusMessage> messages)
    {
        if (messages == null)
        {
            // A null input returns an empty array, not three empty lists, so callers must not
            // index the groups blindly.
            return Array.Empty<List<StatusMessage>>();
        }

        // Warnings and hard errors share the first group, so they print before info and all other
        // messages.
        var warningAndErrorMessages = messages
            .FindAll(x => x.ResultType == CalculationResultType.Warning ||
                          x.ResultType == CalculationResultType.Error)
            .ToList();
        var infoMessages = messages
            .FindAll(x => x.ResultType == CalculationResultType.Info).ToList();
        // This is the complement of the first two filters, so each message lands in exactly one
        // group.
        var allOtherMessages = messages
            .FindAll(x => x.ResultType != CalculationResultType.Warning &&
                          x.ResultType != CalculationResultType.Error &&
                          x.ResultType != CalculationResultType.Info)
            .ToList();

        var result = new[]
        {
            warningAndErrorMessages,
            infoMessages,
            allOtherMessages
        };

        return result;
    }

    /// <summary>
    ///     Generates a list of device status messages based on the provided status messages, rendering to byte array function,
    ///     default resolution, and format helper.
    /// </summary>
    /// <param name="messages">An array of lists containing status messages.</param>
    /// <param name="renderToByteArray">
    ///     A function that renders a UI element as an image and converts it into a byte array. It
    ///     takes the UI element as the first parameter and the default resolution as the second parameter.
    /// </param>
    /// <param name="DefaultResolution">The default resolution used for rendering.</param>
    /// <param name="formatHelper">The format helper used to retrieve icons for status messages.</param>
    /// <returns>A list of device status messages generated from the provided status messages.</returns>
    public static IList<DeviceStatusMessage> GenerateDeviceMessages(IList<StatusMessage>[] messages,
        Func<Func<object>, double, byte[]> renderToByteArray, double DefaultResolution, IFormatHelper formatHelper)
    {
        // Messages are de-duplicated by text across all groups, so a text first seen in an earlier
        // group wins and keeps that group's icon and label.
        var addedMessages = new HashSet<string>();
        var deviceMessages = new List<DeviceStatusMessage>();

        if (messages == null)
        {
            return deviceMessages;
        }

        foreach (var gm in messages)
        {
            // A null inner list would throw here; only a null outer array is tolerated.
            foreach (var statusMessage in gm)
            {
                // Null messages and messages with empty text are skipped and not printed.
                if (string.IsNullOrEmpty(statusMessage?.Message)) continue;
                if (addedMessages.Contains(statusMessage?.Message)) continue;

                deviceMessages.Add(new DeviceStatusMessage
                {
                    Label = statusMessage.Source.GetName(),
                    Details = statusMessage.Message,
                    Icon = renderToByteArray.Invoke(() => formatHelper.GetIcon(statusMessage.ResultType),
                        DefaultResolution)
                });
                addedMessages.Add(statusMessage.Message);
            }
        }

        return deviceMessages;
    }
}
