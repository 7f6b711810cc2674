/*
 * Settings page of the WLAN distance configurator. It exposes the shared radio settings as
 * model-bound options and condenses the chosen ones into a one-line header. SetHeaderInfotext does
 * the work: Refresh calls it and subscribes it to Core.Model.ObjectChanged. After that, every
 * model change rebuilds the header, adjusts the placeholders of the guard-interval and
 * channel-width options and re-raises SettingsComplete. Reset removes the subscription.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Details
{
    public class PropertiesSettingsViewModel : PageViewModel
    {
        #region Member vars

        /// <summary>
        /// Only its ProductService is used, for the WLAN channel text.
        /// </summary>
        private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

        private string _headerInfoText;

        #endregion

        #region cTor

        public PropertiesSettingsViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel, WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(core, pageModel, "WlanDistanceConfigurator", "/Tst.Product;component/WlanDistanceConfigurator/Views/Icons/", (ITextProvider<string>)null)
        {
            _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
        }

        #endregion

        #region Props

        /// <summary>
        /// Each option below starts with the 'please select' key as NullableDefaultValue;
        /// SetHeaderInfotext may switch this to '---' for channel width and guard interval.
        /// </summary>
        [UserSelectionTextOption("ChannelWidth", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionViewModel ChannelWidthOption { get; set; }

        [UserSelectionTextOption("Country", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionViewModel CountryOption { get; set; }

        [UserSelectionTextOption("GuardIntervall", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionViewModel GuardIntervalOption { get; set; }

        public string HeaderInfoText
        {
            get { return _headerInfoText; }
            set
            {
                if (_headerInfoText == value) { return; }
                _headerInfoText = value;
                RaisePropertyChanged(nameof(HeaderInfoText));
            }
        }

        [UserSelectionTextOption("IeeeStandard", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionViewModel IeeeStandardOption { get; set; }

        [UserSelectionTextOption("ProfiNet", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionViewModel ProfiNetOption { get; set; }

        /// <summary>
        /// True when the model's settings are complete per WlanDistanceStructureHelper; the
        /// participant pages use the same check for PropertiesEnabled.
        /// </summary>
        public bool SettingsComplete => WlanDistanceStructureHelper.AreSettingsCompleted(Core.Model);

        [UserSelectionTextOption("WlanChannel", OptionStringDisplayTypes.RelativeWidth, NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect")]
        public TextOptionViewModel WlanChannelOption { get; set; }

        #endregion

        #region Member funcs

        private void OnModelChanged(object sender, ObjectChangedEventArgs e)
        {
            SetHeaderInfotext();
        }

        /// <summary>
        /// Appends the texts of the chosen country, IEEE standard, WLAN channel and PROFINET values
        /// in that order. It skips any value that is null, empty or a 'DefaultValues' placeholder
        /// key, and puts ' | ' only between non-empty parts. For example, with country and channel
        /// chosen and the standard unset, the result is 'countryText | channelText', with no
        /// leading separator.
        /// </summary>
        private void SetHeaderInfotext()
        {
            var textProvider = (ITextProvider<string>)Core.TextAppComponent;

            var countryWidthString = CountryOption.SelectedValue;
            // Country and PROFINET values are text keys resolved directly; standard and channel go
            // through helpers, and the channel helper also needs the product service and the
            // model.
            var strHelper = (string.IsNullOrEmpty(countryWidthString) || countryWidthString.Contains("DefaultValues")) ? string.Empty : textProvider.GetText(countryWidthString);

            var ieeeStandard = IeeeStandardOption.SelectedValue;
            strHelper += (string.IsNullOrEmpty(ieeeStandard) || ieeeStandard.Contains("DefaultValues")) ? string.Empty : (string.IsNullOrEmpty(strHelper) ? string.Empty : " | ") + WlanDistanceConfigurationHelper.GetIeeeStandardText(ieeeStandard, Core.TextAppComponent);

            var wlanChannel = WlanChannelOption.SelectedValue;
            strHelper += (string.IsNullOrEmpty(wlanChannel) || wlanChannel.Contains("DefaultValues")) ? string.Empty : (string.IsNullOrEmpty(strHelper) ? string.Empty : " | ") + WlanDistanceConfigurationHelper.GetWlanChannelText(wlanChannel, _wlanDistanceConfiguratorMetaInfos.ProductService, Core.Model, Core.TextAppComponent);

            var profiNet = ProfiNetOption.SelectedValue;
            strHelper += (string.IsNullOrEmpty(profiNet) || profiNet.Contains("DefaultValues")) ? string.Empty : (string.IsNullOrEmpty(strHelper) ? string.Empty : " | ") + textProvider.GetText(profiNet);

            // Channel width and guard interval enter the header only for 802.11n or 802.11ac. They
            // are also skipped when they hold the '---' marker set below.
            if (CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeStandard) || CsvResourceConstants.IeeeStandards.IsStandard11Ac(ieeeStandard))
            {
                var channelWidth = ChannelWidthOption.SelectedValue;
                strHelper += (string.IsNullOrEmpty(channelWidth) || channelWidth.Contains("DefaultValues") || channelWidth.Contains("---")) ? string.Empty : (string.IsNullOrEmpty(strHelper) ? string.Empty : " | ") + textProvider.GetText(channelWidth);

                var guardInterval = GuardIntervalOption.SelectedValue;
                strHelper += (string.IsNullOrEmpty(guardInterval) || guardInterval.Contains("DefaultValues") || guardInterval.Contains("---")) ? string.Empty : (string.IsNullOrEmpty(strHelper) ? string.Empty : " | ") + textProvider.GetText(guardInterval);
            }

            // When no values are available, the option's null default becomes '---' instead of the
            // 'please select' key; the '---' checks above keep that marker out of the header.
            if (!GuardIntervalOption.AvailableValues.Any())
            {
                GuardIntervalOption.NullableDefaultValue = "---";
            }
            else
            {
                GuardIntervalOption.NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect";
            }

            if (!ChannelWidthOption.AvailableValues.Any())
            {
                ChannelWidthOption.NullableDefaultValue = "---";
            }
            else
            {
                ChannelWidthOption.NullableDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect";
            }

            // SettingsComplete is computed from the model on each read, so it is re-raised on
            // every rebuild rather than stored.
            HeaderInfoText = strHelper;
            RaisePropertyChanged(nameof(SettingsComplete));
        }

        #endregion

        #region Page Overrides

        /// <summary>
        /// The header is built once right away, then on every model object change. The
        /// remove-then-add pair keeps a single subscription across repeated refreshes.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            SetHeaderInfotext();
            Core.Model.ObjectChanged -= OnModelChanged;
            Core.Model.ObjectChanged += OnModelChanged;
        }

        /// <summary>
        /// Unsubscribes first, so a reset page stops rebuilding its header.
        /// </summary>
        public override void Reset()
        {
            Core.Model.ObjectChanged -= OnModelChanged;
            base.Reset();
        }

        #endregion
    }
}
