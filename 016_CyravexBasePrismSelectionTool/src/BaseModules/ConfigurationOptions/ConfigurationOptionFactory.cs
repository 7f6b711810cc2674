// ConfigurationOptionFactory: creates the configuration-option area that a meta info asks for (missing from the first
// commit; the modular-device configurator opens its option areas through it): the direct edit gets the edit area, the
// others the module's option assignment.
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions
{
    public static class ConfigurationOptionFactory
    {
        public static IConfigurationOptionArea GetConfigurationOptionArea(ConfigurationOptionsMetaInfo metaInfo)
        {
            return metaInfo.ConfigurationOptionType == ConfigurationOptionType.DirectEdit
                ? new EditConfigurationOptionViewModel(metaInfo)
                : new ModuleConfigurationOptionViewModel(metaInfo);
        }
    }
}
