/*
 * Tags the V100 device user folder as the V130 type and adds no members.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class DeviceUserFolder : V100.Implementation.DeviceUserFolder
{
}
