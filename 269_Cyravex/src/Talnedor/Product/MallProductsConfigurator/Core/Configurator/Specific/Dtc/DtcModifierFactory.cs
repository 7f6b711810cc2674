/*
 * Bundles the default HTML modifier factory for the drive and motor configurators with a method
 * that builds a new KbScenarioModifier on each call.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Dtc
{
  internal class DtcModifierFactory
  {
    public DtcModifierFactory(IDefaultHtmlModifierFactory defaultModifiers)
    {
      DefaultModifiers = defaultModifiers;
    }

    public IDefaultHtmlModifierFactory DefaultModifiers { get; }

    public IHtmlModifier KbScenarioModifier(string forKbScenario) => new KbScenarioModifier(forKbScenario);
  }
}
