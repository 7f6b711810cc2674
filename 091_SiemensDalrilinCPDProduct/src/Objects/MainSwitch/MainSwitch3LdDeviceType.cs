/*
 * Registers the 3LD main switch device type with its fixed id, localized texts, picture and device
 * name, and lets callers test whether a device has this type.
 */
using System;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitch3LdDeviceType : MainSwitchDeviceType
    {
        public static string Id { get; } = "E983D114-1003-4E88-B25F-A22BBF849C81";
        public override string GetShortText(CultureInfo culture) => TextProvider.GetText("MainSwitchDeviceType3LD", culture);
        public override string GetText(CultureInfo culture) => TextProvider.GetText("MainSwitchDeviceType3LD", culture);
        public override object? Graphic => ImageHelper.GetGraphic("Images/SwitchDisconnector3LD.jpg", typeof(MainSwitchDeviceType));
        public override string GetDeviceName()
        {
            return "CPD_MainSwitch_3LD";
        }

        public static bool IsMainSwitchDevice(IReadOnlyDevice device)
        {
            if (device == null)
                return false;

            // The string id is compared ignoring case, so an id stored in lower case still
            // matches.
            return device.DeviceType.DeviceTypeId.Equals(Id, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Parsed from the same Id string, so the Guid and the string check always refer to the
        /// same type.
        /// </summary>
        protected override Guid PluginDeviceTypeId { get; } = new Guid(Id);
    }
}
