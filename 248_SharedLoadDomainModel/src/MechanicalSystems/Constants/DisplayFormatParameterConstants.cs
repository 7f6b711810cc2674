/*
 * These are standard .NET numeric format strings: F0 gives no decimals and F2 gives two, so 3.456
 * becomes 3 and 3.46.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

public static class DisplayFormatParameterConstants
{
    public const string F0 = "F0";
    public const string F2 = "F2";
}
