/*
 * Marks the V100 network node model as the V110 version, unchanged.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V100.Implementation;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class Node : V100.Implementation.Node
    {
        public Node()
        {
        }
    }
}
