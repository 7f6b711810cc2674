/*
 * Models a V100 user folder for grouping devices. It carries the DeviceUserFolder role, has no
 * attributes, and starts with an empty list of child elements that callers fill afterwards.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/DeviceUserFolder")]
    [ApcVersion(ApcVersion.V100)]
    internal class DeviceUserFolder : AutomationMlModelBase, Common.Interface.IDeviceUserFolder
    {
        public DeviceUserFolder()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/DeviceUserFolder"
                }
            ];

            InternalElement = Array.Empty<InternalElementType>();
        }
    }
}
