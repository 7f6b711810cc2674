/*
 * Marks the V100 logical endpoint as the V110 version without adding members.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V100.Implementation;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class LogicalEndpoint : V100.Implementation.LogicalEndpoint
    {
        public LogicalEndpoint()
        {
        }
    }
}
