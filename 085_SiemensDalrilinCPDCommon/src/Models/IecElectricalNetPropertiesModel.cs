namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin.Product;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Shared.Units;

    /// <summary>
    /// Implementation on <see cref="IIecElectricalNetProperties" />
    /// </summary>
    public class IecElectricalNetPropertiesModel : IIecElectricalNetProperties
    {
        /// <inheritdoc cref="ICpdElectricalNetProperties" />
        public ElectricalStandard Standard { get; } = ElectricalStandard.IEC;

        /// <inheritdoc />
        public SystemConfiguration SystemConfiguration { get; set; }

        /// <inheritdoc />
        public ValueWithUnit Frequency { get; set; }

        /// <inheritdoc />
        public Voltage NominalVoltage { get; set; }

        /// <inheritdoc />
        string ICpdElectricalNetProperties.SystemConfiguration => SystemConfiguration.ToString();
    }
}
