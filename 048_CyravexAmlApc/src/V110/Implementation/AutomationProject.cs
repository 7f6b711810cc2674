/*
 * Marks the V100 automation project model as the V110 version without adding any members.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class AutomationProject : V100.Implementation.AutomationProject
    {
        public AutomationProject()
        {
        }
    }
}
