using Shared.Common.DomainModel;

namespace Shared.Converter.DomainServices.Interfaces.MotorModule;

/// <summary>
/// an interface to provide the cable consumption
/// </summary>
public interface ICable24VConsumptionProviderForMomo : ICloneable<ICable24VConsumptionProviderForMomo>
{
    /// <summary>
    /// The 24 V consumption is resolved per sensor module order number.
    /// </summary>
    double GetSensorModuleConsumptionMomo(string orderNumber);
}
