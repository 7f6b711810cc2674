/*
 * Clamps each client article's count in every area into the minimum and maximum that a
 * ClientsValuesCalculator for that area reports; models with no hardware delivery are left
 * untouched.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Data.Clients;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Corrections;

internal static class ClientCountCorrection
{
    public static void Apply(BraumatModel model)
    {
        if (model.DeliveryMode == DeliveryMode.NoHardware) return;

        foreach (var area in model.Areas)
        {
            foreach (var client in area.HardwareModel.Clients)
            {
                var calculator = new ClientsValuesCalculator(area);
                var minCount = calculator.GetMinCount();

                // The minimum is applied before the maximum, so if min exceeds max the count ends
                // at max; e.g. min 2, max 5: a count of 0 becomes 2, a count of 8 becomes 5.
                if (minCount > client.Count) client.Count = minCount;

                var maxCount = calculator.GetMaxCount();

                if (maxCount < client.Count) client.Count = maxCount;
            }
        }
    }
}
