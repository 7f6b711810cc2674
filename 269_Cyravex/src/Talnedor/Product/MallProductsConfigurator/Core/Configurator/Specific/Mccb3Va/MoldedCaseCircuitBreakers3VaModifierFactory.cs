/*
 * Holds the default HTML modifier factory for the 3VA configurator and creates a new
 * RestoreConfigurationModifier for a given order number on each call.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Mccb3Va
{
  internal class MoldedCaseCircuitBreakers3VaModifierFactory
  {
    public MoldedCaseCircuitBreakers3VaModifierFactory(IDefaultHtmlModifierFactory defaultModifiers)
    {
      DefaultModifiers = defaultModifiers;
    }

    public IDefaultHtmlModifierFactory DefaultModifiers { get; }

    public IHtmlModifier RestoreConfigurationModifier(string withMlfb) => new RestoreConfigurationModifier(withMlfb);
  }
}
