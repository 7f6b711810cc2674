/*
 * Holds text provider keys for configuration option labels;
 * ModuleConfigurationOptionViewModel.OptionText repeats the first key literally.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects
{
    public class Constants
    {
        public const string OptionTextId = "ConfigurationOptions.OptionAssignment";
        public const string DescriptionTextId = "ConfigurationOptions.Description";
    }
}
