/*
 * Serializable snapshot of UL infeed settings with a two-way mapping: the constructor copies an
 * IInfeedUl, converting frequency to hertz and IkMax to amperes, and GetUlSettings builds a new
 * InfeedUlSettings with a UlElectricalNetPropertiesModel from the stored values. The nested
 * JsonConverter pairs these two directions so IInfeedUl values are stored in JSON as this class.
 */
using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common.Serializing;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class SerializableInfeedUlSettings
    {
        public int Frequency { get; set; }

        public UlMainCircuitVoltage NominalVoltage { get; set; }

        public UlSystemConfiguration SystemConfiguration { get; set; }
        public double Ikmax { get; set; }
        public ElectricalStandard ElectricalStandard { get; set; }
        public Standard ElectricalStandardOutsideCabinet { get; set; }
        public Standard ElectricalStandardInsideCabinet { get; set; }

        /// <summary>
        /// Built on SubstituteJsonConverter: the first delegate turns an IInfeedUl into this
        /// snapshot, the second turns a snapshot back into settings through GetUlSettings.
        /// </summary>
        public class JsonConverter : SubstituteJsonConverter<IInfeedUl, SerializableInfeedUlSettings>
        {
            public JsonConverter()
                : base(
                    original => new SerializableInfeedUlSettings(original),
                    substitute => substitute.GetUlSettings())
            {
            }
        }

        public SerializableInfeedUlSettings()
        {
        }

        public SerializableInfeedUlSettings(IInfeedUl infeedSettings)
        {
            ArgumentValidator.AssertNotNull(() => infeedSettings);
            Frequency = infeedSettings.ElectricalNet.Frequency.GetInt(Unit.Hertz);
            // The voltage is kept as the UL enum value with no unit conversion, unlike the IEC
            // snapshot, which stores whole volts.
            NominalVoltage = infeedSettings.ElectricalNet.NominalVoltage;
            Ikmax = infeedSettings.IkMax.GetDouble(Unit.Ampere);
            SystemConfiguration = infeedSettings.ElectricalNet.SystemConfiguration;
            ElectricalStandard = infeedSettings.Standard;
            ElectricalStandardInsideCabinet = infeedSettings.ElectricalNet.ElectricalStandardInsideCabinet;
            ElectricalStandardOutsideCabinet = infeedSettings.ElectricalNet.ElectricalStandardOutsideCabinet;
        }

        public InfeedUlSettings GetUlSettings()
        {
            // Each call returns a new object; a stored Ikmax of 65000 comes back as 65000 A.
            return new InfeedUlSettings
            {
                IkMax = ValueWithUnit.Create(Ikmax, Unit.Ampere),
                Standard = ElectricalStandard,
                ElectricalNet = new UlElectricalNetPropertiesModel
                {
                    Frequency = ValueWithUnit.Create(Frequency, Unit.Hertz),
                    NominalVoltage = NominalVoltage,
                    SystemConfiguration = SystemConfiguration,
                    ElectricalStandardInsideCabinet = ElectricalStandardInsideCabinet,
                    ElectricalStandardOutsideCabinet = ElectricalStandardOutsideCabinet

                }
            };
        }
    }
}
