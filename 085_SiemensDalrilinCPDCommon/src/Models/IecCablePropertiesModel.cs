namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Plugin.Product.LoadFeeder2;
    using Cyravex.Shared.Units;

    /// <summary>
    /// Implementation of IIecCableProperties.
    /// </summary>
    public class IecCablePropertiesModel : IIecCableProperties
    {
        /// <inheritdoc />
        public ValueWithUnit Length { get; set; } = ValueWithUnit.Create(0.0, Unit.Meter);

        /// <inheritdoc />
        public ConductorMaterial ConductorMaterial { get; set; }

        /// <inheritdoc />
        public IecInstallationMethod IecInstallationMethod { get; set; }

        /// <inheritdoc />
        public Isolation Isolation { get; set; }

        /// <inheritdoc />
        public int NoOfLoadsInDuct { get; set; }
    }
}
