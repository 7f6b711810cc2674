/*
 * Declares motor queries for the DC link. GetPowerCurve turns voltages, the converter series, a
 * load and an optional thermal time constant into power data, and it can be cancelled. Its load
 * tuple matches what ReDiscretizeLoadAndLoadPoints returns.
 */
using Shared.Common.DomainModel.Commons.Load;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IMotorData4DcLink
{
    public MotorPowerDataForDcLink GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage,
        (IDiscretizedLoad, ICalculatedLoadPoints) loadForDcLink,
        double? thermalTimeConstant,
        CancellationToken cancellationToken);

    public bool IsSimpleMotorSelection();

    public bool IsLoadCharacteristicLoad();

    public (double? Acceleration, double? Jerk) GetMotorValuesForLoadCalculation();
}
