/*
 * Bundles the default HTML modifiers with a factory method that builds a KbScenarioModifier for a
 * given scenario string.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.SwitchDisconnector3Ld;

internal class SwitchDisconnector3LdModifierFactory
{
    public SwitchDisconnector3LdModifierFactory(IDefaultHtmlModifierFactory defaultModifiers)
    {
        DefaultModifiers = defaultModifiers;
    }

    public IDefaultHtmlModifierFactory DefaultModifiers { get; }

    /// <summary>
    /// Each call returns a new modifier bound to the scenario passed in.
    /// </summary>
    public IHtmlModifier KbScenarioModifier(string forKbScenario) => new KbScenarioModifier(forKbScenario);
}
