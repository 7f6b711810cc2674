/*
 * V140 subnet that inherits V100 subnet behavior unchanged.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
internal class Subnet : Apc.V100.Implementation.Subnet
{
    public Subnet() { }
}
