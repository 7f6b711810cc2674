/*
 * Gives the thermal conductance of the housing and of the gearbox, each computed from that part's
 * temperature.
 */
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;

namespace Shared.Motor.DomainServices.ThermalModel.ThermalConductanceCalculation;

public interface IThermalConductanceCalculator
{
    double CalculateConductanceHousing(double tempHousing);
    double CalculateConductanceGearbox(double tempGearbox);
}
