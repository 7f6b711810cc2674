/*
 * Configures 3NP1 fuse switches through the external configurator with one variant. It picks the
 * first-time or the repeat HTML page by previous configuration. It runs the base class's HTML
 * changes with the given kmat, then inserts the KB scenario. No base URL pass is added and the
 * device's Kmat is not consulted.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.FuseSwitch3Np1
{
  internal class FuseSwitchConfigurator : ExternalConfiguratorBase
  {
    private readonly string _kbScenario;
    private readonly FuseSwitchModifierFactory _modifiers;

    public FuseSwitchConfigurator(Device forDevice, ISolutionGraph inSolutionGraph, ExternalConfiguratorConnectionInfo connectionInfo, string kbScenario, FuseSwitchModifierFactory modifiers, DefaultResultProcessor resultProcessor) : base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers.DefaultModifiers, resultProcessor)
    {
      _kbScenario = kbScenario;
      _modifiers = modifiers;
    }    


    /// <summary>
    /// Only the default article text is set; every other text ID keeps its default value.
    /// </summary>
    public override TextIds TextIds => new TextIds
    {
      DefaultArticleTextId = "3NP1Configurator.Description"
    };

    protected override IEnumerable<ConfiguratorVariant> Variants => new ConfiguratorVariant { Kmat = "3NP1", TextId = "3NP1Configurator.StartConfig" }.Yield();

    protected override string BaseHtml => !IsPreviouslyConfigured ? MallProductsResources._3NP1FuseSwitchFirst : MallProductsResources._3NP1FuseSwitch;

    /// <summary>
    /// The base class pass runs first, then the KB scenario replacement on its output.
    /// </summary>
    protected override string ModifyHtmlContent(string htmlContent, string kmat)
    {
      htmlContent = base.ModifyHtmlContent(htmlContent, kmat);

      htmlContent = _modifiers.KbScenarioModifier(_kbScenario)
                              .Modify(htmlContent);
      return htmlContent;
    }
  }
}
