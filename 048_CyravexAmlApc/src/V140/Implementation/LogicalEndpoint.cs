/*
 * V140 logical endpoint that inherits V100 behavior unchanged.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
internal class LogicalEndpoint : Apc.V100.Implementation.LogicalEndpoint
{
    public LogicalEndpoint() { }
}
