using Shared.Common.DomainModel;

namespace Shared.CE.DomainServices.Interfaces;

/// <summary>
/// Gives the 24 V consumption of a sensor module for the control electronics.
/// </summary>
public interface ICable24VConsumptionProviderForCe : ICloneable<ICable24VConsumptionProviderForCe>
{
    /// <summary>
    /// The 24 V consumption (ampere) of the sensor module with this order number.
    /// </summary>
    double GetSensorModuleConsumptionCe(string orderNumber);
}
