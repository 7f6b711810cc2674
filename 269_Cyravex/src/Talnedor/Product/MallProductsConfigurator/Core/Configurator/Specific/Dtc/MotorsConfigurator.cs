/*
 * Configures motors through the external configurator for the single variant "MPSM", using the
 * same text IDs and HTML pages as the drives configurator. It picks the new or existing page by
 * previous configuration. The HTML is modified in order: base URL, then the base class pass, then
 * the KB scenario. The base URL is the connection's URL when the device was configured before,
 * else the stage or live motors constant.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Dtc
{
  internal class MotorsConfigurator : ExternalConfiguratorBase
  {
    private readonly string _kbScenario;
    private readonly DtcModifierFactory _modifiers;

    /// <summary>
    /// Builds its article provider from the solution graph and gives the factory's default
    /// modifiers to the base class.
    /// </summary>
    public MotorsConfigurator(Device device, ISolutionGraph solutionGraph, ExternalConfiguratorConnectionInfo connectionInfo, string kbScenario, DtcModifierFactory modifiers, DefaultResultProcessor resultProcessor)
      : base(device, new DefaultArticleProvider(solutionGraph), connectionInfo, modifiers.DefaultModifiers, resultProcessor)
    {
      _kbScenario = kbScenario;
      _modifiers = modifiers;
    }

    private const string StageBaseUrl = "https://motors-stage.example/";
    private const string LiveBaseUrl = "https://motors.example/";

    public override TextIds TextIds => new TextIds
    {
      HeaderTextId = "DTC.Header",
      DescriptionTextId = "DTC.AboutDtConfig",
      OnlyWithInternetTextId = "DTC.OnlyWithInternet",
      DefaultArticleTextId = "DT.DrivesDescription",
      ErrorTextId = "DTC.Text.ErrorHappenedText",
      ErrorHeaderTextId = "DTC.Text.ErrorHappenedHeader",
      ConnectionFailedTextId = "DTC.Connection.FailedMessage",
      ConnectionFailedHeaderTextId = "DTC.Connection.FailedHeader"
    };


    protected override IEnumerable<ConfiguratorVariant> Variants => new ConfiguratorVariant { Kmat = "MPSM", TextId = "DTC.StartDtConfig" }.Yield();

    protected override string BaseHtml => !IsPreviouslyConfigured ? MallProductsResources.NewDriveFromKmatHtml : MallProductsResources.ExistingDriveHtml;

    /// <summary>
    /// Order matters, because each modifier receives the string already changed by the previous
    /// one.
    /// </summary>
    protected override string ModifyHtmlContent(string htmlContent, string kmat)
    {
      htmlContent = _modifiers.DefaultModifiers
        .BaseUrlModifier(ResolveBaseUrl())
        .Modify(htmlContent);

      // A non-null device Kmat overrides the kmat passed in; only when the property is null is
      // "MPSM" or the caller's value used.
      htmlContent = base.ModifyHtmlContent(htmlContent, Device.GetProperty("Kmat")?.ToString() ?? kmat);

      htmlContent = _modifiers.KbScenarioModifier(_kbScenario)
                              .Modify(htmlContent);
      return htmlContent;
    }

    /// <summary>
    /// Checks IsPreviouslyConfigured first, so ConnectWithStage only affects new configurations.
    /// </summary>
    private string ResolveBaseUrl()
    {
      if (IsPreviouslyConfigured)
      {
        return ConnectionInfo.ConfiguratorBaseUrl;
      }

      if (ConnectionInfo.ConnectWithStage)
      {
        return StageBaseUrl;
      }

      return LiveBaseUrl;
    }
  }
}
