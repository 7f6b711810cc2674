/*
 * Contract for IEC cable dimensioning, which fills a saving result from load, feeder and infeed.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product;

public interface ICableDimensioningHelperIec
{
    bool TryCalculate(IElectricalLoadIec load, IFeederIec feeder, IInfeedIec infeed,
        out CableDimensioningSavingResult results);
}
