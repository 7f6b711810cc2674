/*
 * V130 project type that inherits all V100 project behavior and is tagged with the V130 version.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class AutomationProject : Apc.V100.Implementation.AutomationProject
{
    public AutomationProject() { }
}
