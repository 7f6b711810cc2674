/*
 * Derives a device's Dc24Volt network status and its messages from two device properties.
 * GetStatus maps the error-status property text to a result type. GetMessages pairs that one
 * status with each message id from the error-text list and looks up each message text through the
 * rule-violation service.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;
using TextTypes = Cyravex.Business.ValueObjects.TextTypes;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal static class Dc24VoltStatus
    {
        public static CalculationResultType GetStatus(Device device)
        {
            // Only the exact strings "Warning" and "Error" change the result. A null device, a
            // missing or non-string property, or any other text gives Ok.
            if (device is not null &&
                device.GetProperty("Dc24VoltNetworkErrorStatus") is string dc24VoltNetworkErrorStatus)
            {
                switch (dc24VoltNetworkErrorStatus)
                {
                    case "Warning":
                        return CalculationResultType.Warning;
                    case "Error":
                        return CalculationResultType.Error;
                }
            }

            return CalculationResultType.Ok;
        }

        public static IEnumerable<StatusMessage> GetMessages(IReadOnlyDevice readOnlyDevice, IRuleViolationsInformationService ruleService)
        {
            var device = ((IReadOnlyDeviceImplementation)readOnlyDevice).Device;
            // Every message carries the same device-wide status, so a device with status Error and
            // two text ids yields two Error messages.
            var result = GetStatus(device);

            var messageIds = GetDc24VoltErrorTextIds(device);

            foreach (var messageId in messageIds)
            {
                var message = ruleService.GetText(new TextId(messageId, TextTypes.Message));

                yield return new StatusMessage(message, result, messageId, readOnlyDevice, ProgramModule.Dc24VoltConfigurator);
            }
        }

        private static IEnumerable<string> GetDc24VoltErrorTextIds(Device device)
        {
            // Anything other than a ScalarTypeList<object>, including a missing property, yields
            // no messages; each list entry becomes its ToString text.
            if (device.GetProperty("Dc24VoltNetworkErrorText") is not ScalarTypeList<object> messageIds)
                return [];

            return messageIds.Select(x => x.ToString());
        }
    }
}
