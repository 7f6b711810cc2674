using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers;

namespace Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120.Comparers
{
    /// <summary>
    /// Orders the control-unit related terminal modules by category, module number, name, then creation time.
    /// </summary>
    internal class TerminalModuleComparer : IComparer<DriveCliqEndpoint>
    {
        private static readonly CreationTimeComparer CreationTime = new();

        public int Compare(DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            var categoryOrder = x.EndpointDevice.GetTerminalModuleCategory().CompareTo(y.EndpointDevice.GetTerminalModuleCategory());
            if (categoryOrder != 0)
            {
                return categoryOrder;
            }

            var numberOrder = x.EndpointDevice.GetTerminalModuleNumber().CompareTo(y.EndpointDevice.GetTerminalModuleNumber());
            if (numberOrder != 0)
            {
                return numberOrder;
            }

            if (!string.Equals(x.EndpointName, y.EndpointName))
            {
                return string.Compare(x.EndpointName, y.EndpointName, StringComparison.InvariantCulture);
            }

            return CreationTime.Compare(x, y);
        }
    }
}
