using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <summary>
    /// Deserializationmodel for global settings deserialized from Fp0
    /// </summary>
    public class Fp0GlobalSettingsDeserializationModel
    {
        /// <summary>
        /// AmbientAirTemperatureOutside
        /// </summary>
        public string AmbientAirTemperatureOutside { get; set; }
        
        #region Infeed deserialisation

        /// <summary>
        /// ElectricalNet_Frequency
        /// </summary>
        public string ElectricalNet_Frequency { get; set; }

        /// <summary>
        /// ElectricalNet_NominalVoltage
        /// </summary>
        public string ElectricalNet_NominalVoltage { get; set; }

        /// <summary>
        /// ElectricalNet_IsAC
        /// </summary>
        public string ElectricalNet_IsAC { get; set; }

        /// <summary>
        /// ElectricalNet_ShortCircuitCurrentRating
        /// </summary>
        public string ElectricalNet_ShortCircuitCurrentRating { get; set; }

        /// <summary>
        /// ElectricalNet_SystemConfiguration
        /// </summary>
        public string ElectricalNet_SystemConfiguration { get; set; }
        #endregion

        /// <summary>
        /// MinimumCrossSection
        /// </summary>
        public string MinimumCrossSection { get; set; }

        /// <summary>
        /// Standard
        /// </summary>
        public string Standard { get; set; }

        /// <summary>
        /// IkMin
        /// </summary>
        public string IkMin { get; set; }

        /// <summary>
        /// IkMax
        /// </summary>
        public string IkMax { get; set; }
    }
}
