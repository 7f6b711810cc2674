/*
 * Builds the localized label and value strings for the report section on infeed settings from an
 * IInfeedIec. Labels come from TextProvider, and values are converted to fixed units (volt, hertz,
 * kiloampere, metre) and formatted with CurrentCulture. The infeed is set once in the constructor
 * and every property is computed on read.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    internal class InfeedSettingsResources : ReportResourceHelper
    {
        private readonly IInfeedIec m_Infeed;
        public string Text_CPD_Standard => PlaceholderIfNullOrEmpty(TextProvider.GetText("ElectricStandard"));
        public string Value_CPD_Standard => PlaceholderIfNullOrEmpty(m_Infeed?.Standard.ToString());
        public string Text_CPD_NominalVoltage => TextProvider.GetText("NominalVoltage_V");
        /// <summary>
        /// Only the minimum of the nominal voltage range is shown, and the "AC " prefix is joined
        /// before the placeholder check, so the checked string always contains at least "AC ".
        /// </summary>
        public string Value_CPD_NominalVoltage => PlaceholderIfNullOrEmpty("AC " + m_Infeed?.ElectricalNet.NominalVoltage.Minimum.AsUnit(Unit.Volt)
            .ToString(CurrentCulture));
        public string Text_CPD_Frequency => PlaceholderIfNullOrEmpty(TextProvider.GetText("Frequency_Hz"));
        public string Value_CPD_Frequency => PlaceholderIfNullOrEmpty(m_Infeed?.ElectricalNet.Frequency.AsUnit(Unit.Hertz).ToString(CurrentCulture));
        public string Text_CPD_SystemConfiguration => PlaceholderIfNullOrEmpty(TextProvider.GetText("SystemConfiguration"));
        /// <summary>
        /// The placeholder check runs before the lookup, so a missing configuration makes the
        /// placeholder itself the lookup key.
        /// </summary>
        public string Value_CPD_SystemConfiguration => TextProvider.GetText(PlaceholderIfNullOrEmpty(m_Infeed?.ElectricalNet.SystemConfiguration.ToString()));
        public string Text_CPD_MaxShortCircuitCurrentRating => PlaceholderIfNullOrEmpty(TextProvider.GetText("MaxShortCircuitCurrentRating"));
        /// <summary>
        /// IkMax is shown in kiloamperes, so a value of 65000 A would be shown as 65.
        /// </summary>
        public string Value_CPD_MaxShortCircuitCurrentRating => PlaceholderIfNullOrEmpty(m_Infeed?.IkMax.AsUnit(Unit.KiloAmpere).ToString(CurrentCulture));
        public string Text_CPD_InfeedSettings => PlaceholderIfNullOrEmpty(TextProvider.GetText("InfeedSettings"));

        public string Text_MaximumInstallationAltitudeDescription => PlaceholderIfNullOrEmpty(TextProvider.GetText("MaximumInstallationAltitudeDescription"));
        public string Value_MaximumInstallationAltitudeDescription => PlaceholderIfNullOrEmpty(m_Infeed?.MaximumInstallationAltitude.AsUnit(Unit.Meter).ToString(CurrentCulture));

        public InfeedSettingsResources(ICpdServiceContainer service, IInfeedIec infeed) : base(service)
        {
            m_Infeed = infeed;
        }
    }
}
