/*
 * Adds up the own consumption of the SMEs behind a sub-consumer holder, and gives 0.0 when the
 * holder is null.
 */
using System.Linq;

namespace Shared.CE.DomainModel.ControlElectronics24V;

public static class ISub24VConsumerHolderExtensions
{
    public static double GetCummulatedSubConsumption(this ISub24VConsumerHolder subConsumerHolder)
    {
        if (subConsumerHolder == null)
        {
            return 0.0;
        }
        // An empty Smes list sums to 0.0.
        return subConsumerHolder.Smes.Sum((Smx24V sme) => sme.OwnConsumption);
    }
}
