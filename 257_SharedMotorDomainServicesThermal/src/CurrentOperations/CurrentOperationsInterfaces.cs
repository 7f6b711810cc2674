/*
 * Contracts for splitting a total current into q and d parts with an angle phi, computing a
 * voltage from inductances, currents, winding temperature and speed, and finding a stall current
 * together with the temperatures reached.
 */
using Shared.Motor.DomainServices.ThermalModel.Common;

namespace Shared.Motor.DomainServices.ThermalModel.CurrentOperations;

public interface ICurrentHandler
{
    double Iq { get; }
    double Id { get; }
    double Lq { get; }
    double Ld { get; }
    double LastTotalCurrent { get; }
    void SetInitialCurrents(double current, double maxCurrentAllowed);
    /// <summary>
    /// The iteration index, iteration cap and a voltage difference are passed in to change how the
    /// current is distributed.
    /// </summary>
    void SwitchCurrentDistribution(int iteration, int maxIteration, double deltaU);
    bool CanRaiseTotalCurrent();
}

public interface ICurrentSplitter
{
    (double iq, double id, double phi) SplitCurrents(double totalCurrent, double maxPossibleCurrent,
        double speed, double inverterVoltage, double tempWinding);
}

public interface IStallCurrentCalculator
{
    (double stallCurrent, Temperatures temperatures) CalculateStallCurrent(double tempHousing, double tempGearbox, double tempWinding);
}

public interface IVoltageCalculator
{
    double CalculateVoltageForCurrents(double inductanceq, double inductanced, double iq, double id,
        double tempWinding, double speed);
}
