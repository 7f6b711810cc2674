using Siemens.Sizer.UnitHandling.Ids;

namespace Siemens.Sizer.UnitHandling.Interfaces;

/// <summary>
/// Converts a value between two units of one quantity. Implemented by Siemens.Sizer.UnitHandling.UnitConverter
/// (made by UnitConverterFactory).
/// </summary>
public interface IUnitConverter
{
    double Convert(double value, UnitId sourceUnit, UnitId targetUnit);
}
