/*
 * Holds fixed strings for the wizard: a watermark, a text lookup key and a device name.
 */
namespace Cyravex.Product.ApplicationWizard.Data;

public class ApplicationWizardConstants
{
    public const string Watermark = "Application Wizard";
    public const string DeviceTypeTextId = "ApplicationWizard.DeviceType.Text";
    public const string DeviceName = "=Application Wizard=";
}
