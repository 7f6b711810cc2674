/*
 * V130 port interface type that inherits V100 behavior unchanged and is tagged with version V130.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class CommunicationPortInterface : Apc.V100.Implementation.CommunicationPortInterface
{
    public CommunicationPortInterface() { }
}
