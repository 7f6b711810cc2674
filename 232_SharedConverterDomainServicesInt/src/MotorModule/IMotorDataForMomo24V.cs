using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.Interfaces.MotorModule;

/// <summary>
/// Provides MotorData for Dimensioning of 24V Power Consumption Provider For Momo
/// </summary>
public interface IMotorDataForMomo24V : ICloneable<IMotorDataForMomo24V>
{
    /// <summary>
    /// The auxiliary current type selects which motor current data is returned.
    /// </summary>
    IReadOnlyList<MotorDataForMomo24VResult> GetCurrentDataFromMotorsForMomo24v(AuxCurrentType auxCurrentType);
}
