/*
 * Holds the articles and frequency converters chosen for a feeder and derives from them which
 * electrical load types are covered.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase
{
    public class ArticlesSelectedResult
    {
        public IReadOnlyList<IReadOnlyArticle> SelectedHybridStarters { get; init; } = [];
        public IReadOnlyList<IReadOnlyArticle> SelectedPowerSupplies { get; init; } = [];
        public IReadOnlyList<ILineSideDevice> SelectedFrequencyConverters { get; init; } = [];

        /// <summary>
        /// Each non-empty list adds one load type: hybrid starters give directly switched motors,
        /// power supplies give power supply, and converters give converter-controlled motors. When
        /// all lists are empty the set is empty.
        /// </summary>
        public IReadOnlySet<CpdElectricalLoadType> GetSelectedLoadTypes()
        {
            var hashSet = new HashSet<CpdElectricalLoadType>();
            if (SelectedHybridStarters.Any())
            {
                hashSet.Add(CpdElectricalLoadType.MotorDirectlySwitched);
            }
            if (SelectedPowerSupplies.Any())
            {
                hashSet.Add(CpdElectricalLoadType.PowerSupply);
            }
            if (SelectedFrequencyConverters.Any())
            {
                hashSet.Add(CpdElectricalLoadType.MotorSinamicsControlled);
            }
            return hashSet;
        }
    }
}
