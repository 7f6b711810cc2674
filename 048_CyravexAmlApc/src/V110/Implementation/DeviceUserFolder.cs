/*
 * Marks the V100 device user folder model as the V110 version and adds nothing else.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V100.Implementation;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class DeviceUserFolder : V100.Implementation.DeviceUserFolder
    {
        public DeviceUserFolder()
        {
        }
    }
}
