/*
 * Immutable holder for supply frequency and voltage plus ambient temperature and site altitude,
 * all unparsed strings. AppInterface.InputEnvironmentAndSupply sends each field unchanged to its
 * own engine element, supply values first.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class EnvironmentAndSupply
    {
        public string Frequency { get; }
        public string Voltage { get; }
        public string MaximumAmbientTemperature { get; }
        public string SiteAltitude { get; }

        public EnvironmentAndSupply(
            string frequency,
            string voltage,
            string maximumAmbientTemperature,
            string siteAltitude)
        {
            Frequency = frequency;
            Voltage = voltage;
            MaximumAmbientTemperature = maximumAmbientTemperature;
            SiteAltitude = siteAltitude;
        }
    }
}
