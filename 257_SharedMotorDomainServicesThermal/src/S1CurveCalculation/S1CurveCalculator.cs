/*
 * Contracts for an S1 curve with one value per speed point, and for the temperature state an S1
 * iteration keeps. That state holds the winding, housing and gearbox temperatures and an iteration
 * cap.
 */
using Shared.Motor.DomainServices.ThermalModel.Common;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;

namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation;

public interface IS1CurveCalculator
{
    List<double> CalculateS1Curve(List<double> speedPoints);
}

public interface IS1TempHandler
{
    /// <summary>
    /// Decides from the allowed current whether another iteration is needed; AdjustTempWinding also
    /// takes the allowed current and returns a new winding temperature.
    /// </summary>
    bool IsFurtherIterationNeeded(double allowedCurrent);
    void SetTempWinding(double tempWinding);
    double MaxNumberOfIterations { get; }
    double TemperatureGearbox { get; }
    double TemperatureHousing { get; }
    void UpdateTemperatures(Temperatures newTemps);
    bool AreWindingAndHousingTempsTooClose();
    double AdjustTempWinding(double allowedCurrent);
}
