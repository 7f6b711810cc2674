/*
 * Provides one extension that narrows the control unit type carried by a ControlUnitData to one of
 * four values. Callers therefore only ever see CU3x0, NX10, NX15 or Integrated, whatever other
 * enum member the data holds.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.CE.PlugIn.Types;

public static class ControlUnitDataExtension
{
    /// <summary>
    /// Maps only CU3x0, NX10 and NX15 through unchanged; every other value becomes Integrated.
    /// </summary>
    public static ControlUnitType GetControlUnitTypeEnum(this ControlUnitData controlUnitData)
    {
        if (controlUnitData.ControlUnitType == ControlUnitType.CU3x0)
        {
            return ControlUnitType.CU3x0;
        }
        
        if (controlUnitData.ControlUnitType == ControlUnitType.NX10)
        {
            return ControlUnitType.NX10;
        }
        
        if (controlUnitData.ControlUnitType == ControlUnitType.NX15)
        {
            return ControlUnitType.NX15;
        }

        return ControlUnitType.Integrated;
    }
}
