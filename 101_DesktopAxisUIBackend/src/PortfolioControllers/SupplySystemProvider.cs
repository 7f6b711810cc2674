/*
 * Lists the standard supply systems that are suitable for low voltage as SupplySystemInformations,
 * each carrying that system's voltage, number of phases and frequency.
 */
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public static class SupplySystemProvider
    {
        public static IEnumerable<SupplySystemInformations> SupplySystemList
        {
            get
            {
                // Because the property is an iterator, each enumeration queries the standard
                // systems again and creates new objects.
                var list = StandardSupplySystemExtensions.GetSuitableStandardSupplySystemsForLowVoltage();
                foreach (var standardSupplySystem in list)
                {
                    yield return new SupplySystemInformations(
                        standardSupplySystem.GetVoltageFromStandardSupplySystemEnum(),
                        standardSupplySystem.GetPhasesFromStandardSupplySystemEnum(),
                        standardSupplySystem.GetFrequencyFromStandardSupplySystemEnum());
                }
            }
        }
    }
}
