using Shared.Common.DomainModel;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

/// <summary>
/// Represents a motor data provider specialized for motor modules defined in a combi.
/// Exposes methods and properties required by the line module combination functionality.
/// </summary>
public interface IMotorDataForLineModuleCombi : IMotorData4ConverterDimensioning, ICloneable<IMotorDataForLineModuleCombi>
{
    /// <summary>
    /// Reports whether a brake is selected on the motor. The combi functionality needs this beyond
    /// the base dimensioning data.
    /// </summary>
    bool IsBrakeSelectedOnMotor();
}
