/*
 * Prepares report strings and table rows that describe the main switch, its infeed currents and
 * the selected device. SwitchTypeMain decides which configuration headline, device string and row
 * list are produced. The 3VA and 3LD paths each read their own set of switch properties, while
 * other types fall through to empty output. Currents print in the text provider's culture, and
 * enum settings go through GetEnumText, so each enum name needs a "Description_" resource key. The
 * class keeps no state besides the switch, so its members can be read in any order, and
 * GetMainSwitchConfigurationPairs builds a fresh list on each call.
 */
namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    using System;
    using System.Collections.Generic;

    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;

    internal class MainSwitchResources : ReportResourceHelper
    {
        private readonly IMainSwitch m_MainSwitch;

        /// <summary>
        /// Both type checks use ?., so a null switch gives false instead of throwing; most other
        /// members dereference m_MainSwitch directly.
        /// </summary>
        public bool Is3VA => m_MainSwitch?.SwitchTypeMain == MainSwitchType.Iec3VA
            || m_MainSwitch?.SwitchTypeMain == MainSwitchType.Iec3VA;
        public bool Is3LD => m_MainSwitch?.SwitchTypeMain == MainSwitchType.Iec3LD3
            || m_MainSwitch?.SwitchTypeMain == MainSwitchType.Iec3LD3;

        public string Text_CPD_MainSwitchSettings =>
            TextProvider.GetText("MainSwitchConfiguratorTitle");

        public string Text_CPD_MainSwitchInfeedSettingsTable => TextProvider.GetText("InfeedSettings");
        public string Text_CPD_MainSwitchCurrentsTable => TextProvider.GetText("RatedCurrentOfMainSwitch");

        public string Text_CPD_ModeForResultCurrentOfAllFeederIresLabel =>
            TextProvider.GetText("ModeForResultCurrentOfAllFeederIresLabel");
        /// <summary>
        /// Shows how the total feeder current was obtained; the number itself comes from
        /// Value_CPD_ResultCurrentOfAllFeedersIres.
        /// </summary>
        public string Value_CPD_ModeForResultCurrentOfAllFeederIres =>
            m_MainSwitch.CalculateFeedersTotalCurrentAutomatically ?
            TextProvider.GetText("CalculatedByCpdRadioButton") :
            TextProvider.GetText("SetManuallyRadioButtonText");

        public string Text_CPD_ResultCurrentOfAllFeedersIresLabel =>
            TextProvider.GetText("ResultCurrentOfAllFeedersIresLabel");

        public string Value_CPD_ResultCurrentOfAllFeedersIres =>
            m_MainSwitch.FeedersTotalCurrent.ToString(CurrentCulture);

        public string Text_CPD_ResultCurrentOfAllFeederIresSetManuallyWarningText =>
            TextProvider.GetText("ResultCurrentOfAllFeederIresSetManuallyWarningText");
        
        public string Text_CPD_ModeForRatedCurrentOfMainSwitchInLabel => TextProvider.GetText("ModeForRatedCurrentOfMainSwitchInLabel");
        /// <summary>
        /// Automatic mode here uses its own caption, "AutomaticallyByIresRadioButton", instead of
        /// the calculated caption used for the feeder current.
        /// </summary>
        public string Value_CPD_ModeForRatedCurrentOfMainSwitchIn =>
            m_MainSwitch.CalculateMainSwitchRatedCurrentAutomatically ?
            TextProvider.GetText("AutomaticallyByIresRadioButton") :
            TextProvider.GetText("SetManuallyRadioButtonText");

        public string Text_CPD_RatedCurrentOfMainSwitchLabel => TextProvider.GetText("RatedCurrentOfMainSwitchLabel");

        public string Value_CPD_RatedCurrentOfMainSwitch =>
            m_MainSwitch.MainSwitchRatedCurrent.ToString(CurrentCulture);

        public string Text_CPD_MainSwitchTypeTable => TextProvider.GetText("TypeOfMainSwitchLabel");
        /// <summary>
        /// The enum name becomes the key "Description_&lt;name&gt;", so a switch type of None looks
        /// up "Description_None".
        /// </summary>
        public string Value_CPD_MainSwitchType => GetEnumText(m_MainSwitch.SwitchTypeMain.ToString());

        public string Text_CPD_MainSwitchConfigurationTable =>
            Get_MainSwitchConfigurationTableHeadline();

        public string Text_CPD_ReportMainSwitchSelectedDeviceString =>
            TextProvider.GetText("ReportMainSwitchSelectedDeviceString");

        public string Value_CPD_MainSwitchSelectedDeviceString
        {
            get
            {
                // 3LD is tested before 3VA. When neither applies, or no device is selected, the
                // empty or null string becomes "-".
                var stringValue = string.Empty;
                if (Is3LD)
                    stringValue = m_MainSwitch.SelectedMainSwitchDeviceProperties?.DisplayValue3Ld(TextProvider);
                else if (Is3VA)
                    stringValue = m_MainSwitch.SelectedMainSwitchDeviceProperties?.DisplayValue3Va(TextProvider);

                return PlaceholderIfNullOrEmpty(stringValue);
            }
        }

        public string Text_CPD_RequiredMaximumLineSideFuseLabel =>
            TextProvider.GetText("RequiredMaximumLineSideFuseLabel");

        public string Value_CPD_RequiredMaximumLineSideFuseString =>
            PlaceholderIfNullOrEmpty(m_MainSwitch.SelectedMainSwitchDeviceProperties?.RequiredMaximumLineSideFuse(TextProvider));

        public MainSwitchResources(ICpdServiceContainer service, IMainSwitch mainSwitch) : base(service)
        {
            m_MainSwitch = mainSwitch;
        }

        /// <summary>
        /// Returns the 3LD rows, else the 3VA rows, else an empty list, so a switch of type None
        /// yields a table with no rows.
        /// </summary>
        internal List<TableRowReportingObject> GetMainSwitchConfigurationPairs()
        {
            var returnList = new List<TableRowReportingObject>();
            if (Is3LD)
                returnList = GetMainSwitchConfigurationPairs3LD();
            else if (Is3VA)
                returnList = GetMainSwitchConfigurationPairs3VA();

            return returnList;
        }

        private string Get_MainSwitchConfigurationTableHeadline()
        {
            // None gives an empty headline, and any SwitchTypeMain other than the three listed
            // throws ArgumentException.
            switch (m_MainSwitch.SwitchTypeMain)
            {
                case MainSwitchType.Iec3VA:
                    return TextProvider.GetText("3VaConfiguration");
                case MainSwitchType.Iec3LD3:
                    return TextProvider.GetText("3ld2Configuration");
                case MainSwitchType.None:
                    return string.Empty;
                default:
                    throw new ArgumentException(nameof(m_MainSwitch.SwitchTypeMain));
            }
        }

        private List<TableRowReportingObject> GetMainSwitchConfigurationPairs3VA()
        {
            var returnList = new List<TableRowReportingObject>();

            // The view model wraps the 3VA trip unit so that its ToString result can serve as the
            // trip-unit type text.
            var tripunit3vaViewModel = new TripUnit3VAViewModel(m_MainSwitch.TripUnit3VA);

            // Rows come out in this order: kind of trip unit, trip-unit type, breaking capacity,
            // number of poles.
            returnList.Add(new(TextProvider.GetText("KindOfTripUnitLabel"),
                GetEnumText(m_MainSwitch.TripUnitClass3VA.ToString())));
            // Only this row falls back to "-"; the other rows print their values unchanged.
            returnList.Add(new(TextProvider.GetText("TripUnitTypeLabel"),
                PlaceholderIfNullOrEmpty(tripunit3vaViewModel.ToString())));
            returnList.Add(new(TextProvider.GetText("BreakingCapacityLabel"),
                m_MainSwitch.BreakingCapacity.ToString(CurrentCulture)));
            returnList.Add(new(TextProvider.GetText("NumberOfPolesLabel"),
                m_MainSwitch.NumberOfPoles.ToString(CurrentCulture)));
            return returnList;
        }

        private List<TableRowReportingObject> GetMainSwitchConfigurationPairs3LD()
        {
            // Three rows in order: switch type, number of poles, operator colour, with both enum
            // values passed through GetEnumText.
            var returnList = new List<TableRowReportingObject>
            {
                new(TextProvider.GetText("TypeOfSwitchLabel"),
                    GetEnumText(m_MainSwitch.SwitchType3LD.ToString())),
                new(TextProvider.GetText("NumberOfPolesLabel"),
                    m_MainSwitch.NumberOfPoles.ToString(CurrentCulture)),
                new(TextProvider.GetText("OperatorColorLabel"),
                    GetEnumText(m_MainSwitch.OperatorColor3LD.ToString()))
            };
            return returnList;
        }
        
    }
}
