using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     The energy-module must be plugged after a possible interface module.
    /// </summary>
    public class AiEnergyAfterInterfaceModuleRule : BaseAiEnergyAfterInterfaceModuleRule
    {
        /// <summary>
        /// Applies the shared energy-module position check to ET200_SP devices.
        /// </summary>
        public AiEnergyAfterInterfaceModuleRule() : base("ET200_SP")
        {
        }
    }
}
