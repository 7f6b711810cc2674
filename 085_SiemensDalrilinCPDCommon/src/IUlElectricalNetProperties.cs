/*
 * Adds read-only UL net data to the common net properties. Nominal voltage and system
 * configuration are DeviceSelectionRelevant, and the standards applied inside and outside the
 * cabinet are also given.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IUlElectricalNetProperties : ICpdElectricalNetProperties
    {
        [DeviceSelectionRelevant]
        UlMainCircuitVoltage NominalVoltage { get; }
        [DeviceSelectionRelevant]
        UlSystemConfiguration SystemConfiguration { get; }
        Standard ElectricalStandardInsideCabinet { get; }
        Standard ElectricalStandardOutsideCabinet { get; }
    }
}
