/*
 * Applies the shared analog-input energy check to the ET200_SP_HA device type.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class AiEnergyAfterInterfaceModuleRule : Base.BaseAiEnergyAfterInterfaceModuleRule
{
    public AiEnergyAfterInterfaceModuleRule() : base("ET200_SP_HA")
    { }
}
