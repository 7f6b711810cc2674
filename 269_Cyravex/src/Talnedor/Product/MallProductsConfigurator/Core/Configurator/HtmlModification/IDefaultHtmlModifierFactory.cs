/*
 * In the default implementation, parameterized methods fix their replacement value when called,
 * while MallRegionModifier and LanguageModifier read theirs from services each time the modifier
 * is applied.
 */
namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
    /// <summary>
    /// Creates all the html modifiers for the selection tool.
    /// </summary>
    internal interface IDefaultHtmlModifierFactory
    {

        IHtmlModifier KmatModifier(string forKmatValue);
        IHtmlModifier MallRegionModifier();
        IHtmlModifier LanguageModifier();
        IHtmlModifier BaseUrlModifier(string forBaseUrl);
        IHtmlModifier HookUrlModifier(string forHookUrl);
        IHtmlModifier ErrorHookUrlModifier(string forErrorHookUrl);
        IHtmlModifier SavedDataModifier(string forSavedData);
    }
}
