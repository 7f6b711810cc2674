/*
 * Supply and site conditions. Frequency and voltage are typed by their enums, while ambient
 * temperature and altitude are free doubles.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface IEnvironmentAndSupply
    {
        public Frequency Frequency { get; set; }

        public Voltage Voltage { get; set; }

        public double MaximumAmbientTemperature { get; set; }

        public double SiteAltitude { get; set; }
    }
}
