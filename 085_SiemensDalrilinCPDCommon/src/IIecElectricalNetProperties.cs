using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// IEC net properties; both members take part in device selection.
    /// </summary>
    public interface IIecElectricalNetProperties : ICpdElectricalNetProperties
    {
        /// <summary>
        /// Gets the system configuration between infeed and load (e.g. three-phase).
        /// </summary>
        [DeviceSelectionRelevant]
        SystemConfiguration SystemConfiguration { get; }

        /// <summary>
        /// Gets the nominal voltage between infeed and load.
        /// </summary>
        [DeviceSelectionRelevant]
        Voltage NominalVoltage { get; }
    }
}
