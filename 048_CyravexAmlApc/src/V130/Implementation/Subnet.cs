/*
 * Tags the V100 subnet as the V130 type and adds no members.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class Subnet : V100.Implementation.Subnet
{
}
