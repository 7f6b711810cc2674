/*
 * Tags the V100 node as the V130 type and adds no members.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class Node : V100.Implementation.Node
{
}
