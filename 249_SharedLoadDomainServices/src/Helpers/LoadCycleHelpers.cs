/*
 * Multiplies a base ratio by every gear ratio found in a transmission; a null transmission, or one
 * without elements, returns the ratio unchanged.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using System.Linq;

namespace Shared.Load.DomainServices.Helpers;

public static class LoadCycleHelpers
{
    public static double CalculateGearboxRatio(double ratio, Transmission transmission)
    {
        if (transmission is not null && transmission.Elements.Count > 0)
        {
            // Only parameters named "GearRatio" that have a value count: ratio 2 with gear ratios
            // 3 and 4 gives 24.
            var listOfGearRatios = (from g in transmission.Elements
                                    from p in g.ParameterEntries
                                    where p.Name == "GearRatio" && p.Value.HasValue
                                    select p.Value.Value).ToList();

            foreach (double gearRatio in listOfGearRatios)
            {
                ratio *= gearRatio;
            }
        }

        return ratio;
    }
}
