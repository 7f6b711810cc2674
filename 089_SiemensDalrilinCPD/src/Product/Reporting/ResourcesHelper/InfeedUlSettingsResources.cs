/*
 * Supplies the label and value strings for a report table of UL infeed electrical-net settings,
 * read from the infeed given to the constructor. Each Text_ property returns a translated label
 * through the inherited TextProvider. Its Value_ partner reads one field of the infeed's
 * ElectricalNet, or its short-circuit rating, and formats it with the provider's current culture.
 * Every value passes through PlaceholderIfNullOrEmpty, so an empty result prints as "-".
 */
namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    using Siemens.Dalrilin.CPD.Common;

    internal class InfeedUlSettingsResources : ReportResourceHelper
    {
        /// <summary>
        /// May be null: every Value_ getter reaches it through ?. or a cast of null, so a missing
        /// infeed does not throw here.
        /// </summary>
        private readonly IInfeedUl m_Infeed;

        public string Text_InsideCabinet_Standard =>
        TextProvider.GetText("ElectricStandardInsideCabinet");

        public string Value_InsideCabinet_Standard =>
            PlaceholderIfNullOrEmpty(m_Infeed?.ElectricalNet.ElectricalStandardInsideCabinet.GetDescription());

        public string Text_OutsideCabinet_Standard =>
            TextProvider.GetText("ElectricStandardOutsideCabinet");

        public string Value_OutsideCabinet_Standard =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Infeed?.ElectricalNet.ElectricalStandardOutsideCabinet.ToString()));

        public string Text_CPD_NominalVoltage =>
            TextProvider.GetText("NominalVoltage_V");

        public string Value_CPD_NominalVoltage =>
            PlaceholderIfNullOrEmpty(m_Infeed?.ElectricalNet.NominalVoltage.GetDescription().ToString(CurrentCulture));

        public string Text_CPD_Frequency =>
            TextProvider.GetText("Frequency_Hz");

        /// <summary>
        /// AsUnit converts the frequency to hertz before formatting, so the printed number matches
        /// the Hz label.
        /// </summary>
        public string Value_CPD_Frequency =>
            PlaceholderIfNullOrEmpty(m_Infeed?.ElectricalNet.Frequency.AsUnit(Cyravex.Shared.Units.Unit.Hertz).ToString(CurrentCulture));

        public string Text_CPD_SystemConfiguration =>
            TextProvider.GetText("SystemConfiguration");

        /// <summary>
        /// DC reads the key "Dc" of the IEC value: resource keys that differ only in case are one key.
        /// </summary>
        public string Value_CPD_SystemConfiguration =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Infeed?.ElectricalNet.SystemConfiguration is Siemens.Dalrilin.CableDimensioning.Common.Ul.UlSystemConfiguration.DC ? "Dc" : m_Infeed?.ElectricalNet.SystemConfiguration.ToString()));

        public string Text_CPD_MaxShortCircuitCurrentRating =>
            TextProvider.GetText("MaxShortCircuitCurrentUL");

        /// <summary>
        /// The infeed must also implement ICpdInfeed. A null infeed casts to null and prints "-",
        /// but a non-null infeed of another type throws InvalidCastException. IkMax is printed in
        /// kiloamperes.
        /// </summary>
        public string Value_CPD_MaxShortCircuitCurrentRating =>
            PlaceholderIfNullOrEmpty(((ICpdInfeed)m_Infeed)?.IkMax.AsUnit(Cyravex.Shared.Units.Unit.KiloAmpere).ToString(CurrentCulture));

        public string Text_CPD_InfeedSettings => TextProvider.GetText("InfeedSettings");

        public InfeedUlSettingsResources(ICpdServiceContainer service, IInfeedUl infeed) : base(service)
        {
            m_Infeed = infeed;
        }
    }
}
