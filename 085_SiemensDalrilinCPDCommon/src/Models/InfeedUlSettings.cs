namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin.Product.ElectricalSettings;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Shared.Units;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Class containing the infeed's settings.
    /// </summary>
    [JsonConverter(typeof(SerializableInfeedUlSettings.JsonConverter))]
    public class InfeedUlSettings : IInfeedUl
    {
        /// <summary>
        /// Parameterless constructor. ElectricalNet, IkMax and Standard stay unset until assigned.
        /// </summary>
        public InfeedUlSettings()
        {
        }

        /// <summary>
        /// Takes the IkMax and the net properties from the defaults through the helper. Standard is
        /// always UL, whatever the defaults contain.
        /// </summary>
        public InfeedUlSettings(IInfeedDefaultsUl defaults)
        {
            var helper = new InfeedDefaultsUlHelper(defaults);

            IkMax = helper.MaximumShortCircuitCurrentRating;
            Standard = ElectricalStandard.UL;

            // The standards inside and outside the cabinet come from static helper members, not
            // from the passed defaults.
            ElectricalNet = new UlElectricalNetPropertiesModel
            {
                Frequency = helper.Frequency,
                NominalVoltage = helper.NominalVoltage,
                SystemConfiguration = helper.SystemConfiguration,
                ElectricalStandardInsideCabinet = InfeedDefaultsUlHelper.ElectricalStandardInsideCabinet,
                ElectricalStandardOutsideCabinet = InfeedDefaultsUlHelper.ElectricalStandardOutsideCabinet,
            };
        }

        /// <inheritdoc cref="ICpdInfeed" />
        ICpdElectricalNetProperties ICpdInfeed.ElectricalNet => ElectricalNet;

        /// <summary>
        /// Gets or sets IkMax.
        /// </summary>
        public ValueWithUnit IkMax { get; set; }

        /// <summary>
        /// Gets or sets the electrical standard.
        /// </summary>
        public ElectricalStandard Standard { get; set; }

        /// <summary>
        /// Gets the infeed IkMin.
        /// </summary>
        public ValueWithUnit IkMin => CalculateIkMin();

        /// <summary>
        /// Gets or sets the infeed's electrical net settings.
        /// </summary>
        public IUlElectricalNetProperties ElectricalNet { get; set; }

        /// <summary>
        /// The altitude is fixed at 1000 m and has no setter.
        /// </summary>
        public ValueWithUnit MaximumInstallationAltitude { get; } = 1000.As(Unit.Meter);

        /// <summary>
        /// Determines the ik min at the infeed.
        /// </summary>
        /// <returns>The ik min at the infeed.</returns>
        private static ValueWithUnit CalculateIkMin()
        {
            // IkMin is always reported as 0 A for UL infeeds, independent of IkMax and net
            // settings.
            return ValueWithUnit.Create(0, Unit.Ampere);
        }
    }
}
