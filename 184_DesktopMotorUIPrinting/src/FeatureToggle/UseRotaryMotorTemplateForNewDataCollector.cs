/*
 * Supplies the rotary motor report template for the new data collector by returning the static
 * template path and content name held by MotorDevicePropertiesProvider.
 */
namespace Desktop.Motor.UI.Printing.FeatureToggle;

public class UseRotaryMotorTemplateForNewDataCollector : IPrintTemplateSelectorForNewDataCollector
{
    public (string templatePath, string contentName) GetTemplateToUseForNewDataCollector()
    {
        var templateToUseForNewDataPath = MotorDevicePropertiesProvider.TemplatePathWorkaround;
        var contentToUseForNewData = MotorDevicePropertiesProvider.ContentNameWorkaround;
        return (templateToUseForNewDataPath, contentToUseForNewData);
    }
}
