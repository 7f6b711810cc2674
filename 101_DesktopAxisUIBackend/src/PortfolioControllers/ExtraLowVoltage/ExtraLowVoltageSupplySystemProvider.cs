/*
 * Turns each standard supply system deemed suitable for extra low voltage into a
 * SupplySystemInformations entry carrying its voltage, phase count and frequency. The property is
 * an iterator, so nothing is computed until it is enumerated, and each enumeration queries the
 * suitable systems again.
 */
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;

/// <summary>
/// The extra low voltage supply system provider.
/// </summary>
public static class ExtraLowVoltageSupplySystemProvider
{
    /// <summary>
    /// Gets the supply system list.
    /// </summary>
    public static IEnumerable<SupplySystemInformations> SupplySystemList
    {
        get
        {
            IEnumerable<StandardSupplySystem> suitableStandardSupplySystems =
                StandardSupplySystemExtensions.GetSuitableStandardSupplySystemsForExtraLowVoltage();

            foreach (StandardSupplySystem standardSupplySystem in suitableStandardSupplySystems)
            {
                // Yields one entry per suitable system, in the order they are returned.
                yield return new SupplySystemInformations
                (
                    standardSupplySystem.GetVoltageFromStandardSupplySystemEnum(),
                    standardSupplySystem.GetPhasesFromStandardSupplySystemEnum(),
                    standardSupplySystem.GetFrequencyFromStandardSupplySystemEnum()
                );
            }
        }
    }
}
