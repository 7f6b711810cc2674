/*
 * Base for the main switch device types: it supplies the shared device properties module, default
 * texts and a permission that keeps devices in place, and decides whether a device is a main
 * switch.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public abstract class MainSwitchDeviceType : CpdDeviceType
    {
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return MainSwitchDevicePropertiesModule.ReferenceInstance;
            }
        }
        public override object? Thumbnail { get; }

        public override string GetShortText(CultureInfo culture) => TextProvider.GetText("MainSwitchDeviceTypeShortText", culture);
        public override string GetText(CultureInfo culture) => TextProvider.GetText("MainSwitchDeviceTypeText", culture);

        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device) => new MainSwitchDevicePermission();

        /// <summary>
        /// True for a 3VA or 3LD main switch type id, or for a generic 3VA molded-case breaker
        /// placed in a main switch config group. Because &amp;&amp; binds tighter than ||, the
        /// group check applies only to that last case.
        /// </summary>
        public static bool IsMainSwitchDevice(IReadOnlyDevice device) => device != null &&
                                                                         (MainSwitch3VaDeviceType.IsMainSwitchDevice(device) ||
                                                                          MainSwitch3LdDeviceType.IsMainSwitchDevice(device) ||

                                                                          device.DeviceType.DeviceTypeId == global::Cyravex.Plugin.DeviceType.MoldedCaseCircuitBreakers3Va.DeviceTypeId && MainSwitchConfigGroupType.IsMainSwitchGroup(device.GetGroup()));
    }
}
