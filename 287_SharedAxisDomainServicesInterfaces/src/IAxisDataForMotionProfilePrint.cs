/*
 * Exposes as get-only properties the axis data that a motion profile print reads, including an old
 * and a new motor-and-gearbox configuration context returned together as a tuple.
 */
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// What the motion profile print reads from an axis.
/// </summary>
public interface IAxisDataForMotionProfilePrint
{
    IConverterDataProvider ConverterDataProvider { get; }

    (IConfigContext oldMotAndGearboxConfigContext, IConfigContext newMotAndGearboxConfigContext) MotorAndGearBoxConfigContext { get; }

    MotorPortfolioSelectionSettings MotorPortfolioSelectionSettings { get; }

    int? SelectedFreqConvSeriesId { get; }

    bool IsLoadDistributionActive { get; }
}
