using System;
using System.Collections.Generic;
 
namespace Shared.Common.Infrastructure.Globalization;
 
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
 
/// <summary>
/// Utility interface for unit specific globalization tasks like up/down conversion or formatting specific values.
/// </summary>
public interface IUnitGlobalization
{
    /// <summary>
    /// Gets the unit text for the specific unit id.
    /// </summary>
    /// <param name="id">The unit id.</param>
    /// <returns>text for unit</returns>
    string GetUnitText(UnitId id);
 
    /// <summary>
    /// Gets the default unit for a UnitGroupId.
    /// The DefaultUnit is a unit which can be used in technical layers like storing a value.
    /// Technical layers should not use a language dependet units.
    /// </summary>
    string GetDefaultUnit4TechText(UnitGroupId id);
 
    /// <summary>
    /// Gets the default unit for a UnitGroupId.
    /// The DefaultUnit is a unit which can be used in UI.
    /// </summary>
    string GetDefaultUnit4GuiText(UnitGroupId id);
 
    /// <summary>
    /// Get all user defined valid unit texts for a specific group.
    /// </summary>
    /// <param name="groupId">The groupId, depends on the requesting unit.</param>
    /// <param name="unitListType">Type of of the unit listing.</param>
    /// <returns>List of unit names</returns>
    List<string> GetAllUnitTexts(UnitGroupId groupId, UnitListType unitListType);
 
    /// <summary>
    /// Converts a value to a target unit.
    /// </summary>
    /// <param name="value">The value which should be converted.</param>
    /// <param name="unitGroupOfValue">The units belonging to unitgrop..</param>
    /// <param name="targetUnit">The target unit.</param>
    /// <returns>The converted value in the defined unit.</returns>
    (string value, string unit) ConvertValueToUnit(SZDouble value, UnitGroupId unitGroupOfValue, UnitId targetUnit);
 
    /// <summary>
    /// Converts an integer value to a target unit using its group.
    /// </summary>
    /// <param name="valueWithInteger">The value which should be converted.</param>
    /// <param name="unitGroupOfValue">The units belonging to unitgrop.</param>
    /// <param name="targetUnit">The target unit..</param>
    /// <returns>The converted value in the defined unit.</returns>
    (string value, string unit) ConvertIntegerValueToUnit(SZDouble valueWithInteger, UnitGroupId unitGroupOfValue, UnitId targetUnit);
 
    /// <summary>
    /// Converts a value within the technical (default) unit to a target unit.
    /// </summary>
    /// <param name="value">The value which should be converted.</param>
    /// <param name="unitGroupOfValue">The units belonging to unitgrop.</param>
    /// <param name="targetUnit">The target unit.</param>
    /// <returns>The converted value in the defined unit.</returns>
    double ConvertValueFromTechUnit(SZDouble value, UnitGroupId unitGroupOfValue, UnitId targetUnit);
 
    /// <summary>
    /// Converts a value to a the technical (default) unit.
    /// </summary>
    /// <param name="value">The value which should be converted.</param>
    /// <param name="unitGroupOfValue">The units belonging to unitgrop.</param>
    /// <param name="targetUnit">The target unit.</param>
    /// <returns>The converted value in the technical unit.</returns>
    double ConvertValueToTechUnit(SZDouble value, UnitGroupId unitGroupOfValue, UnitId targetUnit);
 
    /// <summary>
    /// Converts a value to an optimal unit based on its group.
    /// </summary>
    /// <param name="value">The value which should be converted.</param>
    /// <param name="unitGroupOfValue">The unit group of the value.</param>
    /// <returns>A tuple containing the converted value and the unit id.</returns>
    (double value, UnitId unit) ConvertValueToOptimalUnit(double value, UnitGroupId unitGroupOfValue);
 
    /// <summary>
    /// Converts a value to an optimal unit.
    /// </summary>
    /// <param name="value">The input value with unit.</param>
    /// <param name="unitGroup">The unit group to consider.</param>
    /// <returns>A tuple containing the converted value and selected unit text.</returns>
    (string value, string unit) ConvertValueToOptimalUnit(SZDouble value, UnitGroupId unitGroup);
 
    /// <summary>
    /// Converts two values into an optimal unit universal for both.
    /// </summary>
    /// <param name="valueOne">The first input.</param>
    /// <param name="valueTwo">The second input.</param>
    /// <param name="unitGroup">The unitgroup which should be considered for conversion.</param>
    /// <returns>A tuple containing optimal value, value and unit of the two inputs.</returns>
    (string oneOptimal, string valueOne, string valueTwo) ConvertValuesToOptimalUnit(SZDouble valueOne, SZDouble valueTwo, UnitGroupId unitGroup);
 
    /// <summary>
    /// Gets the optimal unit id for one value based on its group.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="unitGroup">The unit group.</param>
    /// <returns>The optimal unit id.</returns>
    UnitId GetOptimalUnitForOneValue(double value, UnitGroupId unitGroup);
 
    /// <summary>
    /// Gets the optimal unit id for two values based on their group.
    /// </summary>
    /// <param name="valueOne">The first value.</param>
    /// <param name="valueTwo">The second value.</param>
    /// <param name="unitGroup">The unit group.</param>
    /// <returns>The optimal unit id.</returns>
    UnitId GetOptimalUnitForValues(double valueOne, double valueTwo, UnitGroupId unitGroup);
 
    /// <summary>
    /// Gets the optimal unit and values based on two input values.
    /// </summary>
    /// <param name="valueOne">The first input, which should be converted to the suitable optimal unit with its value..</param>
    /// <param name="valueTwo">The second input value, which should be converted too.</param>
    /// <param name="unitGroup">The groups the inputs belong too...</param>
    /// <returns>A tuple containing the optimal unit and the converted values.</returns>
    (UnitId optimalUnit, double convertedValueOne, double convertedValueTwo) GetOptimalUnitAndValuesInOptimalUnit(SZDouble valueOne, SZDouble valueTwo, UnitGroupId unitGroup);
}
