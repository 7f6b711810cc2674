/*
 * Picks a device filter from the input's protection device type, runs it, and returns its results
 * along with the filter's log. Without services the culture is null. Without input, or with an
 * unmapped type, the result list is empty and the log is the initial one with product group None.
 * The chosen filter receives the services and the unit-test flag before SelectDevice is called.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public static class UserLoadFilterHelper
    {
        public static IReadOnlyList<IDeviceFilterResult> SelectProtectionDevice(FeederDeviceFilterInputArgs inputArgs, ICpdBackendServiceContainer services, out DeviceFilterLog filterLog, bool doUnitTest = false)
        {
            var culture = services?.CultureProvider.GetCurrentCulture();
            filterLog = new DeviceFilterLog(PmdProductGroup.None, culture);
            IDeviceFilter deviceFilter = null;
            var results = new List<IDeviceFilterResult>();
            if (inputArgs != null)
            {
                // Two types each map to the 3RV and 3VA filters, and 5SY and 3NA have one type
                // each; any other type leaves deviceFilter null.
                switch (inputArgs.ProtectionDeviceType)
                {
                    case ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23:
                    case ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20:
                        deviceFilter = new IecUserLoad3RVFilter();
                        break;
                    case ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA:
                    case ShortCircuitProtectionDeviceType.SystemProtector_3VA:
                        deviceFilter = new IecUserLoad3VAFilter();
                        break;
                    case ShortCircuitProtectionDeviceType.MiniatureCircuitBreaker_5SY:
                        deviceFilter = new IecUserLoad5SYFilter();
                        break;
                    case ShortCircuitProtectionDeviceType.Fuse_3NA:
                        deviceFilter = new IecUserLoad3NAFilter();
                        break;
                }
                if (deviceFilter != null)
                {
                    deviceFilter.Services = services;
                    deviceFilter.DoUnitTest = doUnitTest;
                    results = deviceFilter.SelectDevice(inputArgs, culture, out filterLog).ToList();
                }
            }
            return results;
        }
    }

}
