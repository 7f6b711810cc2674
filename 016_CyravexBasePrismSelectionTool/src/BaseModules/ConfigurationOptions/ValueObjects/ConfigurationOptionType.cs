// ConfigurationOptionType: how the configuration options of an article are offered (missing from the first commit; 269 sets these values).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects
{
    public enum ConfigurationOptionType
    {
        OneOrUndefined,
        UndefinedOrManyOrOne,
        ArticleProperties,
        ArticleConfigurationDataPopup,
        DirectEdit
    }
}
