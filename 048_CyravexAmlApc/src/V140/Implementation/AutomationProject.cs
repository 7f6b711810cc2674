/*
 * V140 project type that inherits all V100 project behavior and is tagged with the V140 version.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
internal class AutomationProject : Apc.V100.Implementation.AutomationProject
{
    public AutomationProject() { }
}
