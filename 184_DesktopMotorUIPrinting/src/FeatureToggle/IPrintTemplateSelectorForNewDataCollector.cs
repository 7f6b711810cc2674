/*
 * Contract returning the template path and content name to print with.
 */
namespace Desktop.Motor.UI.Printing.FeatureToggle
{
    public interface IPrintTemplateSelectorForNewDataCollector
    {
        (string templatePath, string contentName) GetTemplateToUseForNewDataCollector();
    }
}
