/*
 * Tags the V100 logical endpoint as the V130 type and adds no members.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class LogicalEndpoint : V100.Implementation.LogicalEndpoint
{
}
