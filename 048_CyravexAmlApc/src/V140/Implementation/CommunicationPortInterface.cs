/*
 * V140 port interface type that inherits V100 behavior unchanged and is tagged with version V140.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
internal class CommunicationPortInterface : Apc.V100.Implementation.CommunicationPortInterface
{
    public CommunicationPortInterface() { }
}
