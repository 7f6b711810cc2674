/*
 * Holds an IEC infeed's short-circuit current, standard, electrical net and installation altitude,
 * either set property by property or copied from a serializable save model. IkMin is not stored:
 * each read recomputes it from the net's minimum nominal voltage and IkMax through the cable
 * dimensioning calculation.
 */
namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin.Product.ElectricalSettings;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Shared.Units;
    using Siemens.Dalrilin.CableDimensioning.Calculation;

    /// <summary>
    /// Class containing the infeed's settings.
    /// </summary>
    public class InfeedIecSettings : IInfeedIec
    {
        /// <inheritdoc cref="ICpdInfeed" />
        ICpdElectricalNetProperties ICpdInfeed.ElectricalNet => ElectricalNet;

        /// <summary>
        /// Gets or sets IkMax.
        /// </summary>
        public ValueWithUnit IkMax { get; set; }

        public ElectricalStandard Standard { get; set; }

        /// <summary>
        /// Gets the infeed IkMin.
        /// </summary>
        public ValueWithUnit IkMin => CalculateInfeedIk1Min();

        /// <summary>
        /// Gets or sets the infeed's electrical net settings.
        /// </summary>
        public IIecElectricalNetProperties ElectricalNet { get; set; }

        public ValueWithUnit MaximumInstallationAltitude { get; set; }

        public InfeedIecSettings()
        {
        }

        /// <summary>
        /// Converts the save model's plain numbers into unit values: Ikmax in ampere, frequency in
        /// hertz, nominal voltage in volt and altitude in meter.
        /// </summary>
        public InfeedIecSettings(SerializableInfeedIecSettings infeedSettingsSaveModel)
        {
            ArgumentValidator.AssertNotNull(() => infeedSettingsSaveModel);

            IkMax = ValueWithUnit.Create(infeedSettingsSaveModel.Ikmax, Unit.Ampere);
            Standard = infeedSettingsSaveModel.ElectricalStandard;

            // The AC flag decides the voltage type, which goes into the nominal voltage together
            // with its magnitude.
            var voltageType = infeedSettingsSaveModel.IsAc
                                  ? VoltageType.Ac
                                  : VoltageType.Dc;

            ElectricalNet = new IecElectricalNetPropertiesModel()
            {
                Frequency = ValueWithUnit.Create((double)infeedSettingsSaveModel.Frequency, Unit.Hertz),
                NominalVoltage = new Voltage(voltageType, ValueWithUnit.Create(infeedSettingsSaveModel.NominalVoltage, Unit.Volt)),
                SystemConfiguration = infeedSettingsSaveModel.SystemConfiguration
            };
            MaximumInstallationAltitude = ValueWithUnit.Create((double)infeedSettingsSaveModel.MaximumInstallationAltitude, Unit.Meter);
        }

        /// <summary>
        /// Determines the ik min at the infeed.
        /// </summary>
        /// <returns>The ik min at the infeed.</returns>
        private ValueWithUnit CalculateInfeedIk1Min()
        {
            // Reading IkMin needs ElectricalNet to be set; a missing nominal voltage counts as 0
            // V.
            int minVoltage = ElectricalNet.NominalVoltage?.Minimum.GetInt(Unit.Volt) ?? 0;

            // A zero or negative minimum voltage yields 0 A without calling the calculation.
            if (minVoltage <= 0)
                return ValueWithUnit.Create(0, Unit.Ampere);
            ValueWithUnit ikMax = IkMax;
            double ik1Min = 0;
            double ik2Min = 0;
            double riInfeed = 0;

            // Without IkMax the calculation is skipped and riInfeed stays 0, so the result is 0 A.
            if (ikMax != null)
                IkIec.CalculateIksAtInfeed(minVoltage, ikMax.GetDouble(Unit.Ampere), ref ik1Min, ref ik2Min, out riInfeed, out _, null);
            // A negative result from the calculation is clamped to 0 A.
            return riInfeed >= 0 ? ValueWithUnit.Create(riInfeed, Unit.Ampere) : ValueWithUnit.Create(0, Unit.Ampere);
        }
    }
}
