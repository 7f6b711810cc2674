/*
 * Extension methods that store a status calculation result for a feeder's control devices in the
 * status calculation service. When a result is not Ok, they attach a navigation callback so the
 * entry can lead to a device or group. UpdateControlDevicesResult walks the feeder's control
 * devices and hands each one to the single-device overload. The last helper compares a numeric
 * hash with a saved string form of it.
 */
using System;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder
{
    public static class FeederStatusHelpers
    {
        public static void UpdateControlDevicesResult(this IStatusCalculationService statusCalculationService,
            ICpdFeeder feeder, Guid statusGuid, Func<CalculationResult?> deviceResultCreator)
        {
            ArgumentValidator.AssertNotNull(() => statusCalculationService);
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => deviceResultCreator);

            // The creator runs once per device. If it returns a new object each time, every device
            // keeps its own navigation callback. If it returns one shared instance, each
            // assignment overwrites the last, so all devices would navigate to the final device.
            foreach (var controlDevice in feeder.ControlDevicesGroup.GetDevices())
            {
                UpdateControlDeviceResult(statusCalculationService, statusGuid,
                    deviceResultCreator.Invoke(), controlDevice);
            }
        }

        public static void UpdateControlDeviceResult(this IStatusCalculationService statusCalculationService,
            Guid statusGuid,
            CalculationResult? deviceResult, IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => statusCalculationService);

            // A null result goes to UpdateResult unchanged. Ok results get no callback.
            if (deviceResult is not null && deviceResult.ResultType != CalculationResultType.Ok)
            {
                // The lambda captures the device, so navigation opens the same device the result
                // is stored on.
                deviceResult.NavigationCallback = navigationService => { navigationService.Navigate(device); };
            }

            statusCalculationService.UpdateResult(device, statusGuid, deviceResult);
        }

        /// <summary>
        /// Stores the result on one device but makes navigation open a different device.
        /// </summary>
        public static void UpdateControlDeviceResult(this IStatusCalculationService statusCalculationService,
            Guid statusGuid,
            CalculationResult? deviceResult, IReadOnlyDevice device, IReadOnlyDevice navigationTarge)
        {
            ArgumentValidator.AssertNotNull(() => statusCalculationService);

            if (deviceResult is not null && deviceResult.ResultType != CalculationResultType.Ok)
            {
                deviceResult.NavigationCallback = navigationService => { navigationService.Navigate(navigationTarge); };
            }

            statusCalculationService.UpdateResult(device, statusGuid, deviceResult);
        }

        /// <summary>
        /// Same as the previous overload, but navigation opens a group instead of a device.
        /// </summary>
        public static void UpdateControlDeviceResult(this IStatusCalculationService statusCalculationService,
            Guid statusGuid,
            CalculationResult? deviceResult, IReadOnlyDevice device, IReadOnlyGroup navigationTarget)
        {
            ArgumentValidator.AssertNotNull(() => statusCalculationService);

            if (deviceResult is not null && deviceResult.ResultType != CalculationResultType.Ok)
            {
                deviceResult.NavigationCallback = navigationService => { navigationService.Navigate(navigationTarget); };
            }

            statusCalculationService.UpdateResult(device, statusGuid, deviceResult);
        }

        /// <summary>
        /// A null saved hash counts as a match. Otherwise the hash is written as invariant decimal
        /// text, for example -42 becomes "-42", and compared with the saved text. Digits and the
        /// minus sign have no case, so ignoring case changes nothing here.
        /// </summary>
        public static bool AreCurrentAndSavedHashEqual(int currentHash, string? savedHash)
        {
            return savedHash is null || string.Equals(currentHash.ToString(CultureInfo.InvariantCulture), savedHash,
                StringComparison.OrdinalIgnoreCase);
        }
    }
}
