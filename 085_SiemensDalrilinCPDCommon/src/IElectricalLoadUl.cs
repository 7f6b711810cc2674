/*
 * Describes a UL electrical load: FLA and FLC currents with units, power, efficiency and service
 * factors, the outside cable, the electrical net and the minimum outside cross-section.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IElectricalLoadUl : ICpdElectricalLoad, INavigable
    {
        [DeviceSelectionRelevant]
        ValueWithUnit CurrentFla { get; }

        [DeviceSelectionRelevant]
        ValueWithUnit CurrentFlc { get; }

        /// <summary>
        /// Unlike ServiceFactor, the power and efficiency factors carry no DeviceSelectionRelevant
        /// marker.
        /// </summary>
        double PowerFactor { get; }

        double EfficiencyFactor { get; }

        [DeviceSelectionRelevant]
        double ServiceFactor { get; }

        IUlCableProperties CableOutside { get; }

        IUlElectricalNetProperties ElectricalNet { get; }

        UlCrossSection MinimumCableCrossSectionOutside { get; }
    }
}
