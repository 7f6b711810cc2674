using System.Globalization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using ElectricalStandard = Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard;
using SystemConfiguration = Cyravex.Plugin.Product.LoadFeeder.SystemConfiguration;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <summary>
    /// Model containing all data which are serialized in Fp0.
    /// </summary>
    public class Fp0GlobalSettingsMigrationModel
    {
        /// <summary>
        /// The Ambient Air Temperature
        /// </summary>
        public ValueWithUnit AmbientAirTemperatureOutside { get; set; }

        /// <summary>
        /// The MinimumCrossSection
        /// </summary>
        public ValueWithUnit MinimumCrossSection { get; set; }

        /// <summary>
        /// The InfeedSettings
        /// </summary>
        public IInfeedIec InfeedSettings { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fp0GlobalSettingsMigrationModel"/> class.
        /// </summary>
        /// <param name="deserializationModel">The deserialization model.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public Fp0GlobalSettingsMigrationModel(Fp0GlobalSettingsDeserializationModel deserializationModel)
        {
            ArgumentValidator.AssertNotNull(() => deserializationModel);

            // The legacy values are parsed with the invariant culture, so a stored "25.5" reads as
            // 25.5 whatever the machine locale is; a null or malformed string throws.
            AmbientAirTemperatureOutside = double.Parse(deserializationModel.AmbientAirTemperatureOutside, CultureInfo.InvariantCulture).As(Unit.DegreeCentiGrade);
            MinimumCrossSection = double.Parse(deserializationModel.MinimumCrossSection, CultureInfo.InvariantCulture).As(Unit.SquareMilliMeter);

            // The standard, three-phase configuration, 50 Hz and AC are fixed here; the
            // deserialized frequency, AC flag, system configuration and standard values are not
            // read.
            InfeedSettings = new InfeedIecSettings(new SerializableInfeedIecSettings()
            {
                ElectricalStandard = ElectricalStandard.IEC,
                SystemConfiguration = SystemConfiguration.Ac,
                Frequency = 50,
                IsAc = true,
                NominalVoltage = int.Parse(deserializationModel.ElectricalNet_NominalVoltage, CultureInfo.InvariantCulture),
                Ikmax = double.Parse(deserializationModel.IkMax, CultureInfo.InvariantCulture)*1000
            });
        }
    }
}
