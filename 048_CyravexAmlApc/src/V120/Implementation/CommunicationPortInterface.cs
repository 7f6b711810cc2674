/*
 * Tags the V100 communication port interface as the V120 type and adds no members.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V120.Implementation;

[ApcVersion(ApcVersion.V120)]
internal class CommunicationPortInterface : V100.Implementation.CommunicationPortInterface
{
}
