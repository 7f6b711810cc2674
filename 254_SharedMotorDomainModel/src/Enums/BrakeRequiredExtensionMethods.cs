/*
 * Converts two brake flags into a BrakeRequired value and back. No brake gives No, a brake with
 * the emergency-stop check gives Yes, and any other brake gives YesWithoutEmergency. Only Yes
 * reports a dynamic check.
 */
namespace Shared.Motor.DomainModel.Enums;

public static class BrakeRequiredExtensionMethods
{
    public static BrakeRequired GetBrakeRequiredEnumFromFlags(bool isBrakeRequired, bool isEmergencyStopCheckSelected)
    {
        if (!isBrakeRequired)
        {
            return BrakeRequired.No;
        }

        if (isEmergencyStopCheckSelected)
        {
            return BrakeRequired.Yes;
        }

        return BrakeRequired.YesWithoutEmergency;
    }

    public static bool GetIsBrakeRequired(this BrakeRequired value)
    {
        return value != BrakeRequired.No;
    }

    public static bool GetDynamicCheck(this BrakeRequired value)
    {
        return value == BrakeRequired.Yes;
    }
}
