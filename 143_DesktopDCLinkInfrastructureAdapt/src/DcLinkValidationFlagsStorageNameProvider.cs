/*
 * Supplies a fixed set of three validation flag names for storage; GetNames returns the shared
 * static array itself, so every call yields the same instance in the same order.
 */
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;

namespace Desktop.DCLink.Infrastructure.Adapter
{
    public class DcLinkValidationFlagsStorageNameProvider : IValidationFlagsStorageNameProvider
    {
        public static readonly IEnumerable<string> ValidationNames =
            new string[] { "ClearancePositionError",
                           "InvalidInstallationError",
                           "BridgesPackCountWarning"};

        public IEnumerable<string> GetNames() => ValidationNames;
    }
}
