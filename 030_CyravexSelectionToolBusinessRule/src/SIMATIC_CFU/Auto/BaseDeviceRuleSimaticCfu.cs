using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.SIMATIC_CFU.Auto;

/// <summary>
/// base class for SimaticCfu rules
/// </summary>
public class BaseDeviceRuleSimaticCfu : BaseDeviceRule
{
}
