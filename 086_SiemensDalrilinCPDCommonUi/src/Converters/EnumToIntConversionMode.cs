/*
 * Two conversion modes, ConvertValuesWithUnderscore and ConvertAllValues, with implicit values 0
 * and 1.
 */
namespace Siemens.Dalrilin.CPD.Common.Ui.Converters;

public enum EnumToIntConversionMode
{
    ConvertValuesWithUnderscore,
    ConvertAllValues
}
