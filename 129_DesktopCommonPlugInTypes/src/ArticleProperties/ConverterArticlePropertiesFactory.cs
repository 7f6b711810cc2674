/*
 * Sets a HasConfiguredCuaAdapter marker on an article container when the configuration
 * consequence's Selected_CUA entry is a double equal to 1.0, and removes the marker in every other
 * case except a missing consequence.
 */
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.PlugIn.Types.ArticleProperties;

public sealed class ConverterArticlePropertiesFactory
{
    private readonly IConfigurationConsequence? _configurationConsequence;

    public ConverterArticlePropertiesFactory(IConfigurationConsequence? configurationConsequence)
    {
        _configurationConsequence = configurationConsequence;
    }

    public void CreateAdditionalPropertiesForConverter(IArticleContainer articleContainer)
    {
        if (_configurationConsequence == null)
        {
            // Without a consequence the container is left as it is, so an existing marker stays.
            return;
        }
        // A missing key, a non-double value or any other number falls through to removal; for
        // example 0.0 or a boxed integer 1 both remove the marker.
        if (_configurationConsequence.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.Selected_CUA, out var value) && value is double selectedCua)
        {
            if (selectedCua == 1.0)
            {
                ((IPropertyContainer)articleContainer).SetProperty("HasConfiguredCuaAdapter", true.ToString());
                return;
            }
        }
        ((IPropertyContainer)articleContainer).RemoveProperty("HasConfiguredCuaAdapter");
    }
}
