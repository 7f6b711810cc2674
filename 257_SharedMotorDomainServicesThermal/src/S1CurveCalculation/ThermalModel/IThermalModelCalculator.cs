/*
 * Steps the thermal model: from housing, gearbox and winding temperatures and a list of power
 * losses it returns new temperatures and a new winding temperature.
 */
using Shared.Motor.DomainServices.ThermalModel.Common;

namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.ThermalModel;

public interface IThermalModelCalculator
{
    (Temperatures newTemps, double newTempWinding) CalculateThermalModel(
        double tempHousing, double tempGearbox, double tempWinding, List<double> powerLosses);
}
