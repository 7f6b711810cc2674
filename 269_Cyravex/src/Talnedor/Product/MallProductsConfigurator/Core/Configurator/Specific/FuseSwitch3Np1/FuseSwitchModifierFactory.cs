/*
 * Pairs the default HTML modifier factory for the fuse switch configurator with a method that
 * returns a fresh KbScenarioModifier for the given scenario.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.FuseSwitch3Np1
{
  internal class FuseSwitchModifierFactory
  {
    public FuseSwitchModifierFactory(IDefaultHtmlModifierFactory defaultModifiers)
    {
      DefaultModifiers = defaultModifiers;
    }

    public IDefaultHtmlModifierFactory DefaultModifiers { get; }

    public IHtmlModifier KbScenarioModifier(string forKbScenario) => new KbScenarioModifier(forKbScenario);
  }
}
