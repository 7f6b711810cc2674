/*
 * Result built by RtdTcModulThermocoupleRuleHelper: the module found and its base unit type, which
 * there is never "A1".
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;
internal class RtdTcModulThermocoupleResult
{
    public RtdTcModulThermocoupleResult(Module rtdtcModule, string buType)
    {
        RtdtcModule = rtdtcModule;
        BuType = buType;
    }

    public string BuType { get; }

    public Module RtdtcModule { get; }
}
