/*
 * Treats a device as a GSD device when its AutomationMlGsdDeviceTypeIdentifier property is a
 * non-empty string, and a non-string value counts as absent.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl
{
    class ConverterFactoryHelper
    {
        public static bool IsGsdDevice(Device device)
        {
            var typeIdentifier = device.GetProperty("AutomationMlGsdDeviceTypeIdentifier") as string;
            return !string.IsNullOrEmpty(typeIdentifier);
        }
    }
}
