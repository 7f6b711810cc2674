/*
 * One step that returns the HTML with its placeholders rewritten.
 */
namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal interface IHtmlModifier
    {
        string Modify(string html);
    }
}
