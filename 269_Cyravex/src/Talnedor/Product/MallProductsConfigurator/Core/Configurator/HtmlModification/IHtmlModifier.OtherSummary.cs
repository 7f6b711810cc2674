/*
 * Modify maps one HTML string to another, so modifiers chain.
 */
namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    internal interface IHtmlModifier
    {
        string Modify(string html);
    }
}
