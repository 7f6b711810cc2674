/*
 * Decides whether regenerative energy must be dissipated. The result is true when the electrical
 * brake peak power is positive or any motor power value is negative. Zero values count as neither.
 */
using System.Linq;
using Shared.Converter.DomainModel.FrequencyConverter;
using System.Collections.Generic;

namespace Shared.Converter.DomainServices.FrequencyConverter.RegenerativeEnergyCalculation
{
    public static class RegenerativeEnergyCalculator
    {
         public static RegenerativeEnergyData RegenerativeEnergyCalculation(IList<double> powerOnMotor, double electricalBrakePeakPower)
         {       
            return new RegenerativeEnergyData(electricalBrakePeakPower > 0 || powerOnMotor is not null && powerOnMotor.Any(x => System.Math.Sign(x) == -1));
         }

    }
}
