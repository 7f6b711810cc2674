/*
 * Classifies control unit types: NX15 and NX10 count as NX modules, with a check for each one
 * alone and an overload that takes a nullable value.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class ControlUnitTypeExtensions
{
    public static bool IsNxModule(this ControlUnitType controlUnitType)
    {
        return controlUnitType == ControlUnitType.NX15 ||
               controlUnitType == ControlUnitType.NX10;
    }

    /// <summary>
    /// A null value equals neither constant under lifted comparison, so null gives false rather
    /// than throwing.
    /// </summary>
    public static bool IsNxModule(this ControlUnitType? controlUnitType)
    {
        return controlUnitType == ControlUnitType.NX15 || 
               controlUnitType ==
               ControlUnitType.NX10;
    }

    public static bool IsNx15Module(this ControlUnitType controlUnitType)
    {
        return controlUnitType == ControlUnitType.NX15;
    }

    public static bool IsNx10Module(this ControlUnitType controlUnitType)
    {
        return controlUnitType == ControlUnitType.NX10;
    }
}
