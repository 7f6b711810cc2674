/*
 * Sorts device-selection results so the preferred candidate comes first: Compare returns a
 * negative value when x should precede y. It first works out facts for each result: whether the
 * breaker is 3RV, the fuse class, the overload reserve, and whether the result has one connection
 * type that matches the requested one. It then walks a fixed chain of criteria, and each criterion
 * is consulted only when all earlier ones tie. The last resort compares the concatenated MLFB
 * strings, so differing device sets still get a deterministic order.
 */
using System;
using System.Collections.Generic;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Base
{
    public class BaseResultComparer : IComparer<BaseDeviceSelectorResult>
    {
        /// <summary>
        /// Holds the selector input whose ConnectionType the match checks compare against; it is
        /// read on every Compare call, because both match flags are computed before any criterion
        /// is decided.
        /// </summary>
        protected BaseDeviceSelectorInputArgs m_DeviceSelectorInputArgs;

        public virtual int Compare(BaseDeviceSelectorResult x, BaseDeviceSelectorResult y)
        {
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }
            if (y == null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            bool xIs3RV = CircuitBreakerProvider.IsCircuitBreaker3RV(x.Feeder?.CircuitBreakerRegex);
            // True when the feeder's fuse operating class is None; further down, such results sort
            // ahead of results that carry a fuse class.
            bool xHasFuseClass = x.Feeder?.FuseOperatingClass == FuseOperatingClass.None;
            CpdCoordinationType xCoordinationType = x.Feeder.CoordinationType;
            double xPower = x.Feeder.Power;

            bool yIs3RV = CircuitBreakerProvider.IsCircuitBreaker3RV(y.Feeder?.CircuitBreakerRegex);
            bool yHasFuseClass = y.Feeder?.FuseOperatingClass == FuseOperatingClass.None;
            CpdCoordinationType yCoordinationType = y.Feeder.CoordinationType;
            double yPower = y.Feeder.Power;

            // A result counts as protected only when an article MLFB string is present, so an
            // object with an empty ArticleMlfb ranks the same as having none.
            bool xHasShortCircuitProtection = x.ShortCircuitProtectionMlfb != null && !string.IsNullOrEmpty(x.ShortCircuitProtectionMlfb.ArticleMlfb);
            bool yHasShortCircuitProtection = y.ShortCircuitProtectionMlfb != null && !string.IsNullOrEmpty(y.ShortCircuitProtectionMlfb.ArticleMlfb);

            // Headroom between the upper overload setting and the rated current. For example, 12 -
            // 10 = 2 beats 11 - 10 = 1, because a larger reserve sorts first.
            double xOverloadReserve = x.OverloadSettingUpperCurrent - x.RatedCurrent;
            double yOverloadReserve = y.OverloadSettingUpperCurrent - y.RatedCurrent;

            var xConnectionChecker = new ConnectionTypeChecker(x);
            var yConnectionChecker = new ConnectionTypeChecker(y);
            bool xSameConnectionType = xConnectionChecker.AllDevicesHaveSameConnectionType;
            bool ySameConnectionType = yConnectionChecker.AllDevicesHaveSameConnectionType;

            // Uses the main-circuit connection type unless it is None, and otherwise falls back to
            // the control-circuit type.
            bool xMatchesConnectionType = x.SwitchingMlfb.ConnectionTypeMainCircuit != ConnectionType.None
                ? x.SwitchingMlfb.ConnectionTypeMainCircuit == m_DeviceSelectorInputArgs.ConnectionType
                : x.SwitchingMlfb.ConnectionTypeControlCircuit == m_DeviceSelectorInputArgs.ConnectionType;
            bool yMatchesConnectionType = y.SwitchingMlfb.ConnectionTypeMainCircuit != ConnectionType.None
                ? y.SwitchingMlfb.ConnectionTypeMainCircuit == m_DeviceSelectorInputArgs.ConnectionType
                : y.SwitchingMlfb.ConnectionTypeControlCircuit == m_DeviceSelectorInputArgs.ConnectionType;

            int result;
            // Results whose feeder found no devices sort after every result that found devices,
            // whatever their other properties.
            if (!x.FeederButNoDevicesFound && y.FeederButNoDevicesFound)
            {
                result = -1;
            }
            else if (x.FeederButNoDevicesFound && !y.FeederButNoDevicesFound)
            {
                result = 1;
            }
            else if (xCoordinationType < yCoordinationType)
            {
                result = -1;
            }
            else if (xCoordinationType > yCoordinationType)
            {
                result = 1;
            }
            else if (xIs3RV && !yIs3RV)
            {
                result = -1;
            }
            else if (!xIs3RV && yIs3RV)
            {
                result = 1;
            }
            else if (x.SwitchingMlfb != null && y.SwitchingMlfb != null && x.SwitchingMlfb.DalrilinDeviceSize < y.SwitchingMlfb.DalrilinDeviceSize)
            {
                result = -1;
            }
            else if (x.SwitchingMlfb != null && y.SwitchingMlfb != null && x.SwitchingMlfb.DalrilinDeviceSize > y.SwitchingMlfb.DalrilinDeviceSize)
            {
                result = 1;
            }
            else if (xOverloadReserve > yOverloadReserve)
            {
                result = -1;
            }
            else if (xOverloadReserve < yOverloadReserve)
            {
                result = 1;
            }
            else if (xPower < yPower)
            {
                result = -1;
            }
            else if (xPower > yPower)
            {
                result = 1;
            }
            else if (xHasShortCircuitProtection && !yHasShortCircuitProtection)
            {
                result = -1;
            }
            else if (!xHasShortCircuitProtection && yHasShortCircuitProtection)
            {
                result = 1;
            }
            else if (xHasFuseClass && !yHasFuseClass)
            {
                result = -1;
            }
            else if (!xHasFuseClass && yHasFuseClass)
            {
                result = 1;
            }
            else if (xSameConnectionType && ySameConnectionType && xMatchesConnectionType && !yMatchesConnectionType)
            {
                result = -1;
            }
            else if (xSameConnectionType && ySameConnectionType && !xMatchesConnectionType && yMatchesConnectionType)
            {
                result = 1;
            }
            else if (xSameConnectionType && !ySameConnectionType && xMatchesConnectionType)
            {
                result = -1;
            }
            else if (!xSameConnectionType && ySameConnectionType && yMatchesConnectionType)
            {
                result = 1;
            }
            else
            {
                // Final tie-break: an ordinal, case-insensitive comparison of all MLFBs, which
                // returns 0 only when both strings are equal ignoring case.
                string xMlfbs = x.GetAllMlfbsString();
                string yMlfbs = y.GetAllMlfbsString();
                result = string.Compare(xMlfbs, yMlfbs, StringComparison.OrdinalIgnoreCase);
            }
            return result;
        }
    }
}
