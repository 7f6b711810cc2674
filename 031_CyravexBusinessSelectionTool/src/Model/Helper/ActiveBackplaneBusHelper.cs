/*
 * Maps between rack article numbers and a slot count stored on a device as the
 * ActiveBackplaneBusSlots property. SetActiveBackplaneSlotProperty writes "12", "8", "4" or "0"
 * through a device factory based on the article's Mlfb. GetRackMlfb reads that count back from a
 * device and returns the matching Mlfb, so both switches must list the same pairs. The separate
 * ActiveBackplaneBus flag is written as the string "True" and read back with IsTruthy.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Helper;

public static class ActiveBackplaneBusHelper
{
    private const string ActiveBackplaneBusSlot12 = "12";
    private const string ActiveBackplaneBusSlot8 = "8";
    private const string ActiveBackplaneBusSlot4 = "4";
    private const string ActiveBackplaneBusSlot0 = "0";

    public static bool IsActiveBackplaneBusActive(Device device)
    {
        ArgumentNullException.ThrowIfNull(device);
		
        return device.GetProperty("ActiveBackplaneBus").IsTruthy();
    }

    public static string GetRackMlfb(Device device)
    {
        ArgumentNullException.ThrowIfNull(device);
		
        var slot = GetActiveBackplaneBusSlotNumber(device);
		
        switch (slot)
        {
            case ActiveBackplaneBusSlot12:
                return "6ES7590-0BL00-0AA0";
            case ActiveBackplaneBusSlot8:
                return "6ES7590-0BH00-0AA0";
            case ActiveBackplaneBusSlot4:
                return "6ES7590-0BD00-0AA0";
            default:
                // A count of 0 and any count other than 12, 8 or 4 give an empty string, so
                // callers must handle having no rack.
                return string.Empty;
        }
    }
	
    public static void SetActiveBackplaneProperty(IDeviceFactory factory)
    {
        ArgumentNullException.ThrowIfNull(factory);

        factory.SetDeviceProperty("ActiveBackplaneBus", bool.TrueString);
    }

    public static void SetActiveBackplaneSlotProperty(IArticle article, IDeviceFactory factory)
    {
        ArgumentNullException.ThrowIfNull(article);
        ArgumentNullException.ThrowIfNull(factory);
		
        switch (article.Mlfb)
        {
            case "6ES7590-0BL00-0AA0":
                factory.SetDeviceProperty("ActiveBackplaneBusSlots", ActiveBackplaneBusSlot12);
                break;
            case "6ES7590-0BH00-0AA0":
                factory.SetDeviceProperty("ActiveBackplaneBusSlots", ActiveBackplaneBusSlot8);
                break;
            case "6ES7590-0BD00-0AA0":
                factory.SetDeviceProperty("ActiveBackplaneBusSlots", ActiveBackplaneBusSlot4);
                break;
            default:
                // An unrecognised Mlfb still writes "0", so the property is set after every call.
                factory.SetDeviceProperty("ActiveBackplaneBusSlots", ActiveBackplaneBusSlot0);
                break;
        }
    }
	
    private static string GetActiveBackplaneBusSlotNumber(Device device)
    {
        // A null result falls back to "0". The int is turned back into a string so that it can
        // match the slot constants.
        return device.GetKeyValueAsInt("ActiveBackplaneBusSlots")?.ToString() ?? ActiveBackplaneBusSlot0;
    }
}
