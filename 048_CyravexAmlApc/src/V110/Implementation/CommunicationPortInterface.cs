/*
 * Tags the V100 communication port interface as the V110 version without adding any members.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V100.Implementation;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class CommunicationPortInterface : V100.Implementation.CommunicationPortInterface
    {
        public CommunicationPortInterface()
        {
        }
    }
}
