/*
 * For each PCU article in each area of a model with hardware, sets the count to the
 * BundlesCalculator minimum when the calculated count falls below it, or to the maximum when the
 * calculated count exceeds it.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Corrections;

internal static class PcuCountCorrection
{
    public static void Apply(BraumatModel model)
    {
        if (model.DeliveryMode == DeliveryMode.NoHardware) return;

        foreach (var area in model.Areas)
        {
            foreach (var pcu in area.HardwareModel.Pcus)
            {
                var calculator = new BundlesCalculator(area);
                var calculatedCount = calculator.GetCount();
                var minCount = calculator.GetMinCount();

                // The bounds are compared with the calculator's count, not with pcu.Count, so a
                // count in range is left as it is.
                if (minCount > calculatedCount) pcu.Count = minCount;

                var maxCount = calculator.GetMaxCount();

                if (maxCount < calculatedCount) pcu.Count = maxCount;
            }
        }
    }
}
