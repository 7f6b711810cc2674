/*
 * Tags the V100 subnet model as the V120 version, adding nothing.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V120.Implementation
{
    [ApcVersion(Common.ApcVersion.V120)]
    internal class Subnet : V100.Implementation.Subnet
    {
        public Subnet()
        {
        }
    }
}
