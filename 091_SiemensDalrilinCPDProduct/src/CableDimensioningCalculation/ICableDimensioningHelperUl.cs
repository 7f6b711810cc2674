/*
 * Contract for UL cable dimensioning, which fills a saving result from load, feeder and infeed.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;

public interface ICableDimensioningHelperUl
{
    bool TryCalculate(IElectricalLoadUl load, IFeederUl feeder, IInfeedUl infeed,
        out CableDimensioningSavingResultUl results);
}
