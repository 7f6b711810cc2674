/*
 * Supplies the drive system report template for the new data collector by returning the template
 * path and content name that DriveSystemDevicePropertiesProvider exposes as static values.
 */
namespace Desktop.Motor.UI.Printing.FeatureToggle;

public class UseMotorOrDriveSystemTemplateForNewDataCollector : IPrintTemplateSelectorForNewDataCollector
{
    public (string templatePath, string contentName) GetTemplateToUseForNewDataCollector()
    {
        var templateToUseForNewDataPath = DriveSystemDevicePropertiesProvider.TemplatePathWorkaround;
        var contentToUseForNewData = DriveSystemDevicePropertiesProvider.ContentNameWorkaround;
        return (templateToUseForNewDataPath, contentToUseForNewData);
    }
}
