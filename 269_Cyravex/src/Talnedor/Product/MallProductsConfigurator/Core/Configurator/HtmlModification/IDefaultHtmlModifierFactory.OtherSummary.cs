/*
 * Declares a factory of HTML modifiers. Five methods take a string that the returned modifier is
 * built for, while MallRegionModifier and LanguageModifier take no argument.
 */
namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification
{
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
