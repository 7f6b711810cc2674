/*
 * Holds the inputs for printing a motion profile as init-only properties, set once in an object
 * initializer and only read afterwards.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class AxisDataForMotionProfilePrint : IAxisDataForMotionProfilePrint
{
    public IConverterDataProvider ConverterDataProvider { get; init; }
    /// <summary>
    /// Pairs the previous and the new motor-and-gearbox configuration context, in that order.
    /// </summary>
    public (IConfigContext oldMotAndGearboxConfigContext, IConfigContext newMotAndGearboxConfigContext) MotorAndGearBoxConfigContext { get; init; }
    public MotorPortfolioSelectionSettings MotorPortfolioSelectionSettings { get; init; }
    public int? SelectedFreqConvSeriesId { get; init; }
    public bool IsLoadDistributionActive { get; init; }
}
