/*
 * Fills the {mlfb} and {ciScenario} placeholders of the HTML page. A non-empty order number
 * switches the scenario to "preallocation"; otherwise both placeholders are cleared and set to
 * "standard" respectively.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Mccb3Va
{
  internal class RestoreConfigurationModifier : IHtmlModifier
  {
    private const string DirectInputCollection = "{mlfb}";
    private const string CiScenario = "{ciScenario}";

    private readonly string _mlfb;

    public RestoreConfigurationModifier(string mlfb)
    {
      _mlfb = mlfb;
    }

    public string Modify(string html)
    {
      if (!string.IsNullOrEmpty(_mlfb))
      {
        // The {ciScenario} check runs before that placeholder is replaced. With mlfb "AB-12:3" and
        // the placeholder present, the result is "1:AB-12:3#"; without it, the colons and dashes
        // are removed, giving "AB123#".
        html = html.Replace(DirectInputCollection, html.Contains(CiScenario) ? "1:" + _mlfb + "#" : _mlfb.Replace(":", string.Empty).Replace("-", string.Empty) + "#");
        html = html.Replace(CiScenario, "preallocation");
        return html;
      }

      // A null or empty order number removes the placeholder entirely.
      html = html.Replace(DirectInputCollection, string.Empty);
      html = html.Replace(CiScenario, "standard");
      return html;
    }
  }
}
