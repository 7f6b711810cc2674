/*
 * Orders terminal-module endpoints by a chain of keys: category, then number, then name, then
 * creation time. Each key is consulted only when all earlier keys are equal. VisualizatorArranger
 * uses it to sort its ungrouped terminal modules.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers;

namespace Shared.DQ.DomainServices.EndpointArrangement.SingleAxis.Comparers
{
    internal class SingleAxisTerminalModuleComparer : IComparer<DriveCliqEndpoint>
    {
        private static readonly CreationTimeComparer CreationTime = new();

        public int Compare(DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            // Both endpoints and their devices are read without null checks, so callers must pass
            // non-null values.
            var xCategory = x.EndpointDevice.GetTerminalModuleCategory();
            var yCategory = y.EndpointDevice.GetTerminalModuleCategory();

            if (xCategory != yCategory)
            {
                // Category outranks all later keys, so a lower-category module precedes a higher
                // one whatever its number or name.
                return xCategory.CompareTo(yCategory);
            }

            var xNumber = x.EndpointDevice.GetTerminalModuleNumber();
            var yNumber = y.EndpointDevice.GetTerminalModuleNumber();

            if (xNumber != yNumber)
            {
                return xNumber.CompareTo(yNumber);
            }

            // Reached only for modules with the same category and number; identical names then
            // fall through to creation time.
            if (!string.Equals(x.EndpointName, y.EndpointName))
            {
                return string.Compare(x.EndpointName, y.EndpointName, StringComparison.InvariantCulture);
            }

            return CreationTime.Compare(x, y);
        }
    }
}
