/*
 * Extends IAxisDataForConvertersFactory with a lookup of frequency-converter axis data by axis id.
 */
using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IAxisDataForFCFactory : IAxisDataForConvertersFactory
    {
        IAxisDataForFC GetAxisDataForFrequencyConverters(string axisId);
    }
}
