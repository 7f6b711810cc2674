/*
 * Builds the localized summary shown on the WLAN distance result page and in its printouts, for
 * two participants, each made of a device page and an antenna page. All values are read from the
 * shared configurator model through WlanDistanceStructureHelper and
 * WlanDistanceConfigurationHelper, and localized through Core.TextAppComponent. The same values
 * come out in two shapes: DataTables bound to the view (SummaryClientsValues,
 * SummarySettingValues) and value objects for printing. The tables are rebuilt on Refresh and
 * whenever the model raises ObjectChanged for one of a fixed set of graph element names.
 * HeaderInfoText is reset on each rebuild, and ResultRefresh is called on every model change
 * before any filtering.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyravex.Base.Globalization;
using Cyravex.Base.Locale;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Result
{
    /// <summary>
    /// Result page view model that turns model selections into display text and exposes it through
    /// bindable DataTable properties.
    /// </summary>
    public class SummaryViewModel : PageViewModel
    {
        /// <summary>
        /// Built once from the meta infos in the constructor and only passed on to
        /// GetParticipantAttenuation, which uses it to compute the loss through the connection.
        /// </summary>
        private readonly CableHelper _cableHelper;
        /// <summary>
        /// Source of the ProductService used for article texts, antenna gain, channel text and
        /// attenuation lookups.
        /// </summary>
        private readonly WlanDistanceConfiguratorMetaInfos _metaInfos;
        private string _headerInfoText;
        /// <summary>
        /// Filled lazily by the LocaleAppComponent property on first access; read it through that
        /// property, never directly, or it may still be null.
        /// </summary>
        private ILocaleAppComponent _localeAppComponent;

        /// <summary>
        /// Both table fields are replaced wholesale on every rebuild and never edited in place, so
        /// the reference check in their setters sees each new table as a change.
        /// </summary>
        private DataTable _summaryClientsValues;
        private DataTable _summarySettingValues;

        #region Constructors

        /// <summary>
        /// The model is passed to the base class and read from then on through Core.Model; the page
        /// names used below must match the pages that model defines.
        /// </summary>
        public SummaryViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel, WlanDistanceConfiguratorMetaInfos metaInfos) : base(core, pageModel, "WlanDistanceConfigurator", "/Talnedor.Product;component/WlanDistanceConfigurator/Views/Icons/")
        {
            _metaInfos = metaInfos;
            _cableHelper = new CableHelper(metaInfos);
            // Subscribing here means every later change anywhere in the model reaches
            // OnModelChanged for the lifetime of the model, including changes made before the page
            // is shown.
            core.Model.ObjectChanged += OnModelChanged;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Header text bound by the view; SetHeaderInfoText always assigns an empty string to it.
        /// </summary>
        public string HeaderInfoText
        {
            get => _headerInfoText;
            set
            {
                // Assigning the same string again returns early, so no PropertyChanged is raised
                // for unchanged text.
                if(_headerInfoText == value)
                {
                    return;
                }

                _headerInfoText = value;
                RaisePropertyChanged(nameof(HeaderInfoText));
            }
        }

        /// <summary>
        /// Resolves the service from the global service locator once and caches it, so every later
        /// culture lookup reuses that instance.
        /// </summary>
        public ILocaleAppComponent LocaleAppComponent => _localeAppComponent ?? (_localeAppComponent = ServiceLocation.ServiceLocator.Current.GetInstance<ILocaleAppComponent>());
        /// <summary>
        /// is called if the result view refreshs itself
        /// </summary>
        public Action ResultRefresh { get; set; }

        /// <summary>
        /// Three-column table of per-participant values: a property label, then the values for
        /// participant 1 and participant 2.
        /// </summary>
        public DataTable SummaryClientsValues
        {
            get => _summaryClientsValues;
            set
            {
                // Compared by reference, not by content, so a freshly built table with identical
                // rows still raises PropertyChanged.
                if (_summaryClientsValues == value)
                {
                    return;
                }

                _summaryClientsValues = value;
                RaisePropertyChanged(nameof(SummaryClientsValues));
            }
        }

        public DataTable SummarySettingValues
        {
            get => _summarySettingValues;
            set
            {
                if (_summarySettingValues == value)
                {
                    return;
                }

                _summarySettingValues = value;
                RaisePropertyChanged(nameof(SummarySettingValues));
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Print counterpart of BuildClientsDataTable: the same three localized headers plus the
        /// same seven rows, delivered as value objects instead of DataTable rows.
        /// </summary>
        public BuildClientsPrintObject BuildClientsPrintData()
        {
            return new BuildClientsPrintObject
            {
                PropertiesHeader = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Properties"),
                Client1Header = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Client1"),
                Client2Header = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Client2"),
                Participants = GetParticipantValuesForSummary()
            };
        }

        /// <summary>
        /// Column names are the localized header texts; DataTable column names must be unique, so
        /// if two of these texts come out the same, Columns.Add throws.
        /// </summary>
        public DataTable BuildClientsDataTable()
        {
            var table = new DataTable();
            table.Columns.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Properties"));
            table.Columns.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Client1"));
            table.Columns.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Client2"));

            // Returns the same instance it was given, now filled with seven rows.
            return GetParticipantValuesForSummary(table);
        }

        /// <summary>
        /// Fills the table with seven rows in a fixed order: device, antenna, data rate, transmit
        /// power attenuation, signal strength, loss through connection, antenna gain. The list
        /// overload below gathers the same values in the same order, so a row changed here should
        /// be changed there as well to keep screen and print output alike.
        /// </summary>
        private DataTable GetParticipantValuesForSummary(DataTable summaryTable)
        {
            // The page names pair the devices and antennas: DevicePage1 with AntennaPage1 for
            // participant 1, and DevicePage2 with AntennaPage2 for participant 2.
            var device1MlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, "DevicePage1");
            var device2MlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, "DevicePage2");
            var antenna1MlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(Core.Model, "AntennaPage1");
            var antenna2MlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(Core.Model, "AntennaPage2");
            // Any of these names is null when its page has no selection, and that cell is then
            // left empty.
            var deviceName1 = GetAccessoryName(device1MlfbOption);
            var deviceName2 = GetAccessoryName(device2MlfbOption);
            var antennaName1 = GetAccessoryName(antenna1MlfbOption);
            var antennaName2 = GetAccessoryName(antenna2MlfbOption);
            
            // Data Rate
            var dataRateResult = GetSummaryDataRateText();

            // Transmit Power Attenuation
            var transmitPowerAttenuation1Result = GetSummaryTransmitPowerAttenuationText("DevicePage1");
            var transmitPowerAttenuation2Result = GetSummaryTransmitPowerAttenuationText("DevicePage2");

            // Signal Strength
            var signalStrength1Result = GetSummarySignalStrengthText("DevicePage1");
            var signalStrength2Result = GetSummarySignalStrengthText("DevicePage2");

            // LossThroughConnection
            var lossThroughConnection1Result = GetSummaryParticipantAttenuationText("DevicePage1");
            var lossThroughConnection2Result = GetSummaryParticipantAttenuationText("DevicePage2");

            // Antennagain
            var antennaGain1Result = GetSummaryAntennaAntennaGain("AntennaPage1");
            var antennaGain2Result = GetSummaryAntennaAntennaGain("AntennaPage2");

            // Each row has three values, one for each column added in BuildClientsDataTable.
            summaryTable.Rows.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Device"), deviceName1, deviceName2);
            summaryTable.Rows.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Antenna"), antennaName1, antennaName2);
            // The data rate is a single setting for the whole link, so the same text fills both
            // participant columns.
            summaryTable.Rows.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.DataRate"), dataRateResult, dataRateResult);
            summaryTable.Rows.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.TransmitPowerAttenuation"), transmitPowerAttenuation1Result, transmitPowerAttenuation2Result);
            summaryTable.Rows.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.SignalStrength"), signalStrength1Result, signalStrength2Result);
            summaryTable.Rows.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.LossThroughConnection"), lossThroughConnection1Result, lossThroughConnection2Result);
            summaryTable.Rows.Add(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.AntennaGain"), antennaGain1Result, antennaGain2Result);
            return summaryTable;
        }

        /// <summary>
        /// Settings table with one row and seven unnamed columns, which DataTable names
        /// automatically; the row holds the settings header followed by six setting texts.
        /// </summary>
        public DataTable BuildSettingsDataTable()
        {
            var table = new DataTable();
            // The column count must match the length of the array from GetSettingsValues4Summary,
            // because Rows.Add throws when given more values than there are columns.
            table.Columns.Add();
            table.Columns.Add();
            table.Columns.Add();
            table.Columns.Add();
            table.Columns.Add();
            table.Columns.Add();
            table.Columns.Add();
            // The array is passed as the whole row, so its element order sets which column each
            // setting lands in.
            table.Rows.Add(GetSettingsValues4Summary());
            return table;
        }

        /// <summary>
        /// Returns the article text for the selected value, a line break, then the raw value, so
        /// the view shows two lines per cell; it returns null when the option is missing or unset.
        /// </summary>
        private string GetAccessoryName(UserSelectionConfiguratorOptionalString mlfbOption)
        {
            if (null == mlfbOption || !mlfbOption.HasValue)
            {
                return null;
            }

            // The article text is looked up in the current locale culture, so the first line
            // follows the UI language while the second line is the raw value unchanged.
            return $"{_metaInfos.ProductService.GetArticleText(mlfbOption.Value, LocaleAppComponent.CurrentCulture)}{Environment.NewLine}{mlfbOption.Value}";
        }

        /// <summary>
        /// List form of the seven participant rows, used only by BuildClientsPrintData.
        /// </summary>
        private IEnumerable<ParticipantValueObject> GetParticipantValuesForSummary()
        {
            var device1MlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, "DevicePage1");
            var device2MlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, "DevicePage2");
            var antenna1MlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(Core.Model, "AntennaPage1");
            var antenna2MlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(Core.Model, "AntennaPage2");

            var deviceName1 = GetAccessoryName(device1MlfbOption);
            var deviceName2 = GetAccessoryName(device2MlfbOption);
            var antennaName1 = GetAccessoryName(antenna1MlfbOption);
            var antennaName2 = GetAccessoryName(antenna2MlfbOption);

            // Data Rate
            var dataRateResult = GetSummaryDataRateText();

            // Transmit Power Attenuation
            var transmitPowerAttenuation1Result = GetSummaryTransmitPowerAttenuationText("DevicePage1");
            var transmitPowerAttenuation2Result = GetSummaryTransmitPowerAttenuationText("DevicePage2");

            // Signal Strength
            var signalStrength1Result = GetSummarySignalStrengthText("DevicePage1");
            var signalStrength2Result = GetSummarySignalStrengthText("DevicePage2");

            // LossThroughConnection
            var lossThroughConnection1Result = GetSummaryParticipantAttenuationText("DevicePage1");
            var lossThroughConnection2Result = GetSummaryParticipantAttenuationText("DevicePage2");

            // Antennagain
            var antennaGain1Result = GetSummaryAntennaAntennaGain("AntennaPage1");
            var antennaGain2Result = GetSummaryAntennaAntennaGain("AntennaPage2");
            // Each value object carries a label and the participant 1 and participant 2 values, in
            // the same row order as the table version.
            var participantValues =
                new List<ParticipantValueObject>
                {
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Device"), deviceName1, deviceName2),
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Antenna"), antennaName1, antennaName2),
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.DataRate"), dataRateResult, dataRateResult),
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.TransmitPowerAttenuation"), transmitPowerAttenuation1Result, transmitPowerAttenuation2Result),
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.SignalStrength"), signalStrength1Result, signalStrength2Result),
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.LossThroughConnection"), lossThroughConnection1Result, lossThroughConnection2Result),
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.AntennaGain"), antennaGain1Result, antennaGain2Result)
                };

            return participantValues;
        }

        /// <summary>
        /// Print form of the settings. Unlike GetSettingsValues4Summary, country, IEEE standard and
        /// channel are passed as raw option values rather than composed text, and each header is a
        /// separate field instead of being prefixed to its value.
        /// </summary>
        public SummaryPrintObject GetSettingsValueForSummaryPrinting()
        {
            var countryOption = WlanDistanceStructureHelper.GetCountryOption(Core.Model);
            var ieeeStandardOption = WlanDistanceStructureHelper.GetIeeeStandardOption(Core.Model);
            var wlanChannelOption = WlanDistanceStructureHelper.GetWlanChannelOption(Core.Model);
            var profinetOption = WlanDistanceStructureHelper.GetProfiNetOption(Core.Model);
            var channelWidthOption = WlanDistanceStructureHelper.GetChannelWidthOption(Core.Model);
            var guardIntervallOption = WlanDistanceStructureHelper.GetGuardIntervallOption(Core.Model);

            // Profinet always goes through GetText, while channel width and guard interval fall
            // back to an empty string when they have no value.
            return new SummaryPrintObject
            {
                CountryHeader = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Settings.Country"),
                Country = countryOption.Value,
                DefaultWlanHeader = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Settings.DefaultWlan"),
                DefaultWlan = ieeeStandardOption.Value,
                ChannelHeader = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Settings.Channel"),
                Channel = wlanChannelOption.Value,
                ProfinetHeader = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Settings.Profinet"),
                Profinet = Core.TextAppComponent.GetText(profinetOption.Value),
                ChannelWidthHeader = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.ChannelWidth"),
                ChannelWidth = channelWidthOption.HasValue ? Core.TextAppComponent.GetText(channelWidthOption.Value) : string.Empty,
                GuardIntervalHeader = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.GuardIntervall"),
                GuardInterval = guardIntervallOption.HasValue ? Core.TextAppComponent.GetText(guardIntervallOption.Value) : string.Empty
            };
        }

        /// <summary>
        /// Builds the seven-element row for BuildSettingsDataTable: the localized settings header
        /// first, then country, IEEE standard, channel, Profinet, channel width and guard interval.
        /// </summary>
        private object[] GetSettingsValues4Summary()
        {
            var countryOption = WlanDistanceStructureHelper.GetCountryOption(Core.Model);
            var ieeeStandardOption = WlanDistanceStructureHelper.GetIeeeStandardOption(Core.Model);
            var wlanChannelOption = WlanDistanceStructureHelper.GetWlanChannelOption(Core.Model);
            var profinetOption = WlanDistanceStructureHelper.GetProfiNetOption(Core.Model);
            var channelWidthOption = WlanDistanceStructureHelper.GetChannelWidthOption(Core.Model);
            var guardIntervallOption = WlanDistanceStructureHelper.GetGuardIntervallOption(Core.Model);

            // Each setting starts empty and is filled only when its option has a value, so an
            // unset option leaves a blank cell rather than a bare label.
            var countrySetting = string.Empty;
            var defaultWlanSetting = string.Empty;
            var channelSetting = string.Empty;
            var profiNetSetting = string.Empty;
            var channelWidthSetting = string.Empty;
            var guardIntervallSetting = string.Empty;

            // Country, Profinet, channel width and guard interval are shown as the localized
            // label, a space, then the value, for example label "Country" and value X give
            // "Country X".
            if(countryOption.HasValue)
            {
                countrySetting = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Settings.Country") + " " + countryOption.Value;
            }

            // The IEEE standard and channel texts come whole from WlanDistanceConfigurationHelper,
            // which adds no label here; the channel text also depends on the product service and
            // the model.
            if(ieeeStandardOption.HasValue)
            {
                defaultWlanSetting = WlanDistanceConfigurationHelper.GetIeeeStandardText(ieeeStandardOption.Value, Core.TextAppComponent);
            }

            if(wlanChannelOption.HasValue)
            {
                channelSetting = WlanDistanceConfigurationHelper.GetWlanChannelText(wlanChannelOption.Value, _metaInfos.ProductService, Core.Model, Core.TextAppComponent);
            }

            if(profinetOption.HasValue)
            {
                profiNetSetting = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Settings.Profinet") + " " + Core.TextAppComponent.GetText(profinetOption.Value);
            }

            if (channelWidthOption.HasValue)
            {
                channelWidthSetting = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.ChannelWidth") + " " + Core.TextAppComponent.GetText(channelWidthOption.Value);
            }

            if (guardIntervallOption.HasValue)
            {
                guardIntervallSetting = Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.GuardIntervall") + " " + Core.TextAppComponent.GetText(guardIntervallOption.Value);
            }

            // The order here has to match the column order the view expects, since the columns
            // carry no names.
            return new object[]
            {
                Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.Settings"),
                countrySetting,
                defaultWlanSetting,
                channelSetting,
                profiNetSetting,
                channelWidthSetting,
                guardIntervallSetting
            };
        }

        /// <summary>
        /// Returns the antenna gain followed by the localized dBi symbol, or null when the page
        /// name is empty or the helper finds no gain for that antenna page.
        /// </summary>
        private string GetSummaryAntennaAntennaGain(string antennaPageName)
        {
            if(string.IsNullOrEmpty(antennaPageName))
            {
                return null;
            }

            // A null result from the helper means no gain can be shown, and it is handled just
            // below.
            var antennaGain = WlanDistanceConfigurationHelper.GetAntennaGain(Core.Model, _metaInfos.ProductService, antennaPageName);
            if(antennaGain == null)
            {
                return null;
            }

            // The gain is formatted by string interpolation, not through
            // LocaleAppComponent.CurrentCulture as the signal strength and attenuation texts are.
            return $"{antennaGain} {Core.TextAppComponent.GetText(Unit.DecibelIsotropic.Symbol)}";
        }

        /// <summary>
        /// Returns the data rate with the localized Mbit/s symbol, or null when the option is
        /// missing, unset, empty or numerically zero.
        /// </summary>
        private string GetSummaryDataRateText()
        {
            var dataRateOption = WlanDistanceStructureHelper.GetDataRateOption(Core.Model);
            // A missing option and an option without a value are treated alike.
            if (null == dataRateOption || !dataRateOption.HasValue)
            {
                return null;
            }

            // The raw string is parsed with invariant culture only to check for zero: a value of
            // "0" parses to 0.0 and gives null, while "54" gives "54" followed by the symbol. The
            // raw string, not the parsed number, is what gets displayed.
            if (!string.IsNullOrEmpty(dataRateOption.Value) && !Equals(InvariantCultureConverter.StringToDouble(dataRateOption.Value), 0d))
            {
                return $"{dataRateOption.Value} {Core.TextAppComponent.GetText(Unit.MegaBitPerSecond.Symbol)}";
            }

            return null;
        }

        /// <summary>
        /// Returns the connection loss for one device page with the localized dBm symbol, computed
        /// by WlanDistanceConfigurationHelper from the model, product service and cable helper.
        /// </summary>
        private string GetSummaryParticipantAttenuationText(string participantName)
        {
            if(string.IsNullOrEmpty(participantName))
            {
                return null;
            }

            var lossThroughConnection = WlanDistanceConfigurationHelper.GetParticipantAttenuation(Core.Model, _metaInfos.ProductService, _cableHelper, participantName);
            // An exact loss of zero counts as nothing to show and returns null, so a zero loss
            // leaves the cell blank rather than showing 0.
            if(0d == lossThroughConnection)
            {
                return null;
            }
            
            // Formatted in the current locale culture, so 2.5 shows as "2,5" under a culture that
            // uses a decimal comma.
            return $"{lossThroughConnection.ToString(LocaleAppComponent.CurrentCulture)} {Core.TextAppComponent.GetText(Unit.DecibelMilliWatt.Symbol)}";
        }

        /// <summary>
        /// Extra print rows for each antenna page: the antenna amount, and either the panel
        /// feedthrough and lightning protection texts joined by a slash or, when lightning
        /// protection is not visible, the direct-connected text.
        /// </summary>
        public IEnumerable<ParticipantValueObject> GetSummaryParticipantsTableExtended()
        {
            var amountOfAntenna1 = WlanDistanceStructureHelper.GetAntennaAmountOption(Core.Model, "AntennaPage1");
            var amountOfAntenna2 = WlanDistanceStructureHelper.GetAntennaAmountOption(Core.Model, "AntennaPage2");
            var lightningProtectionOption1 =
                WlanDistanceStructureHelper.GetLightningProtectionOption(Core.Model, "AntennaPage1");
            var lightningProtectionOption2 =
                WlanDistanceStructureHelper.GetLightningProtectionOption(Core.Model, "AntennaPage2");
            var panelFeedthroughOption1 =
                WlanDistanceStructureHelper.GetPanelFeedthroughOption(Core.Model, "AntennaPage1");
            var panelFeedthroughOption2 =
                WlanDistanceStructureHelper.GetPanelFeedthroughOption(Core.Model, "AntennaPage2");
            // Visibility of the lightning protection option decides which text is built; the panel
            // feedthrough value is read and localized only in the visible branch.
            var lightningProtection =
                lightningProtectionOption1.Visible
                    ? $"{Core.TextAppComponent.GetText(panelFeedthroughOption1.Value.ToString())}/{Core.TextAppComponent.GetText(lightningProtectionOption1.Value.ToString())}"
                    : Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.AntennaDirectConnected");
            // Same rule for the second antenna page, decided only by that page's own lightning
            // protection visibility.
            var lightningProtection2 =
                lightningProtectionOption2.Visible
                    ? $"{Core.TextAppComponent.GetText(panelFeedthroughOption2.Value.ToString())}/{Core.TextAppComponent.GetText(lightningProtectionOption2.Value.ToString())}"
                    : Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.AntennaDirectConnected");

            // The antenna amounts go in as the option values themselves, without localization or
            // units.
            var participantValues =
                new List<ParticipantValueObject>
                {
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.AmountAntenna"), amountOfAntenna1.Value, amountOfAntenna2.Value),
                    new ParticipantValueObject(Core.TextAppComponent.GetText("WlanDistanceCalculator.Summary.PanelFeedthroughAndLightningProtection"),
                        lightningProtection, lightningProtection2)
                };

            return participantValues;
        }

        /// <summary>
        /// Returns the signal strength for one device page with the localized dBm symbol, or null
        /// when the name is empty or the option is missing or unset.
        /// </summary>
        private string GetSummarySignalStrengthText(string participantName)
        {
            if (string.IsNullOrEmpty(participantName))
            {
                return null;
            }

            var signalStrengthOption = WlanDistanceStructureHelper.GetSignalStrengthOption(Core.Model, participantName);
            if (null == signalStrengthOption || !signalStrengthOption.HasValue)
            {
                return null;
            }
            
            // Like the attenuation text, the number is formatted in the current locale culture.
            return $"{signalStrengthOption.Value.ToString(LocaleAppComponent.CurrentCulture)} {Core.TextAppComponent.GetText(Unit.DecibelMilliWatt.Symbol)}";
        }

        /// <summary>
        /// Returns the transmit power attenuation for one device page with the localized dB symbol,
        /// or null when the name is empty or the option is missing or unset.
        /// </summary>
        private string GetSummaryTransmitPowerAttenuationText(string participantName)
        {
            if (string.IsNullOrEmpty(participantName))
            {
                return null;
            }

            var transmitPowerAttenuationOption = WlanDistanceStructureHelper.GetTransmitPowerAttenuationOption(Core.Model, participantName);
            if (null == transmitPowerAttenuationOption || !transmitPowerAttenuationOption.HasValue)
            {
                return null;
            }
            
            // The value is interpolated as is, without an explicit culture.
            return $"{transmitPowerAttenuationOption.Value} {Core.TextAppComponent.GetText(Unit.Decibel.Symbol)}";
        }

        /// <summary>
        /// Decides whether a changed graph element should trigger a rebuild of the summary tables.
        /// </summary>
        private static bool NeedToUpdate(string senderName)
        {
            // Exact, case-sensitive match against twenty element names covering antenna, cable,
            // device and link settings; any other name, including one that differs only in
            // spelling or case such as "GuardInterval" instead of "GuardIntervall", causes no
            // rebuild.
            return senderName == "LightningProtection" ||
                   senderName == "PanelFeedthrough" ||
                   senderName == "AntennaAmount" ||
                   senderName == "AntennaMlfb" ||
                   senderName == "CableAccessPointToAntenna" ||
                   senderName == "CableAccessPointToLightningProtection" ||
                   senderName == "CableAccessPointToPanelFeedthrough" ||
                   senderName == "CableLightningProtectionToAntenna" ||
                   senderName == "CablePanelFeedthroughToAntenna" ||
                   senderName == "CablePanelFeedthroughToLightningProtection" ||
                   senderName == "DataRate" ||
                   senderName == "DeviceMlfb" ||
                   senderName == "SignalStrength" ||
                   senderName == "TransmitPowerAttenuation" ||
                   senderName == "Country" ||
                   senderName == "IeeeStandard" ||
                   senderName == "WlanChannel" ||
                   senderName == "ProfiNet" ||
                   senderName == "GuardIntervall" ||
                   senderName == "ChannelWidth";
        }

        /// <summary>
        /// Handles every model change. The refresh callback runs first and without condition; the
        /// tables are rebuilt only when the sender is a graph element with a matching name.
        /// </summary>
        private void OnModelChanged(object sender, ObjectChangedEventArgs e)
        {
            // Runs even for senders that are ignored below, so listeners of ResultRefresh see
            // every change in the model.
            ResultRefresh?.Invoke();

            // Senders of any other type stop here, which also covers a null sender.
            if (!(sender is Graph.GraphElement))
            {
                return;
            }

            if (!NeedToUpdate((sender as Graph.GraphElement).Name))
            {
                return;
            }

            // Same rebuild steps as Refresh; each new table replaces the old one and raises
            // PropertyChanged through its setter.
            SetHeaderInfoText();
            SummarySettingValues = BuildSettingsDataTable();
            SummaryClientsValues = BuildClientsDataTable();
        }

        /// <summary>
        /// Rebuilds the header and both tables without condition, after the base class has
        /// refreshed.
        /// </summary>
        public override void Refresh()
        {
            // The base refresh runs first, so the tables are built from the page state it leaves
            // behind.
            base.Refresh();
            SetHeaderInfoText();
            SummarySettingValues = BuildSettingsDataTable();
            SummaryClientsValues = BuildClientsDataTable();
        }

        /// <summary>
        /// Clears the header text; because the setter compares values, only the first call after a
        /// non-empty header raises a change.
        /// </summary>
        private void SetHeaderInfoText()
        {
            HeaderInfoText = string.Empty;
        }

        #endregion Methods
    }
}
