/*
 * Clamps the single server article of each area to the ServersValuesCalculator bounds, comparing
 * them with the calculated count; it is skipped for NoHardware.
 */
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Servers;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Corrections;

internal static class ServerCountCorrection
{
    public static void Apply(BraumatModel model)
    {
        if (model.DeliveryMode == DeliveryMode.NoHardware) return;

        foreach (var area in model.Areas)
        {
            // Areas with several server articles, or with none (caught below), keep their counts
            // unchanged.
            if (area.HardwareModel.Servers.Count > 1) continue;
            var serverArticle = area.HardwareModel.Servers.FirstOrDefault();

            if (serverArticle is null)
                continue;

            var calculator = new ServersValuesCalculator(area);
            var calculatedCount = calculator.GetCount();
            var minCount = calculator.GetMinCount();

            if (minCount > calculatedCount) serverArticle.Count = minCount;

            var maxCount = calculator.GetMaxCount();

            if (maxCount < calculatedCount) serverArticle.Count = maxCount;
        }
    }
}
