/*
 * Tags the V100 automation project as the V120 type and adds no members.
 */
using Cyravex.Aml.Apc.Common;

namespace Cyravex.Aml.Apc.V120.Implementation;

[ApcVersion(ApcVersion.V120)]
internal class AutomationProject : V100.Implementation.AutomationProject
{
}
