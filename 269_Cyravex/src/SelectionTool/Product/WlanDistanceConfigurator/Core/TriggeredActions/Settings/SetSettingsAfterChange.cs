/*
 * Recomputes the selectable values, the selection and the visibility of the WLAN settings options
 * whenever one of the trigger options changes. Execute reads six options from the model graph and
 * updates them in a fixed chain: IEEE standard, WLAN channel, ProfiNet, channel width, then guard
 * interval. Each step decides from the options updated just before it, so reordering the calls
 * would make a step read stale values. An option whose prerequisites are missing is emptied and
 * hidden instead of being filled.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Globalization;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Settings
{
    internal class SetSettingsAfterChange : WlanDistanceConfiguratorTriggeredAction
    {
        /// <summary>
        /// Kept beside the base class copy so the steps can reach ProductService, which supplies
        /// the country-dependent standard, channel and channel-width lists.
        /// </summary>
        private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

        public SetSettingsAfterChange(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
            : base(wlanDistanceConfiguratorMetaInfos)
        {
            _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
        }

        /// <summary>
        /// Names of the options whose change runs this action. The guard interval option is not
        /// listed because it is the last link of the chain and no other step reads it.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "WlanDistanceConfigurator";
                yield return "Country";
                yield return "IeeeStandard";
                yield return "WlanChannel";
                yield return "ProfiNet";
                yield return "ChannelWidth";
            }
        }

        /// <summary>
        /// changedOptions is not used: every option in the chain is recomputed whichever trigger
        /// fired, so the result depends only on the current model state.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var countryOption = WlanDistanceStructureHelper.GetCountryOption(model);
            var ieeeStandardOption = WlanDistanceStructureHelper.GetIeeeStandardOption(model);
            var wlanChannelOption = WlanDistanceStructureHelper.GetWlanChannelOption(model);
            var profiNetOption = WlanDistanceStructureHelper.GetProfiNetOption(model);
            var channelWidthOption = WlanDistanceStructureHelper.GetChannelWidthOption(model);
            var guardIntervallOption = WlanDistanceStructureHelper.GetGuardIntervallOption(model);

            // The country option is only read here and never changed, so it is the root of the
            // chain.
            SetValuesAndVisibilityForIeeeStandardOption(countryOption, ieeeStandardOption);
            SetValuesAndVisibilityForWlanChannelOption(countryOption, ieeeStandardOption, wlanChannelOption);
            SetValuesAndVisibilityForProfinetOption(wlanChannelOption, profiNetOption);
            SetValuesAndVisibilityForChannelWidthOption(countryOption, ieeeStandardOption, wlanChannelOption, profiNetOption, channelWidthOption);
            SetValuesAndVisibilityForGuardIntervalOption(model, ieeeStandardOption, channelWidthOption, guardIntervallOption);
        }

        private void SetValuesAndVisibilityForGuardIntervalOption(
            IGraph model,
            UserSelectionConfiguratorOptionalString ieeeStandardOption,
            UserSelectionConfiguratorOptionalString channelWidthOption,
            UserSelectionConfiguratorOptionalString guardIntervallOption)
        {
            // Example: a standard accepted by IsStandard11N with a chosen channel width shows the
            // option; any other standard, or no width, clears and hides it.
            if (ShowGuardIntervalOption(ieeeStandardOption, channelWidthOption))
            {
                var availableValues = GuardIntervalPair.GetGuardIntervalList().Select(guardInterval => guardInterval.TextId).ToList();

                guardIntervallOption.Visible = true;
                // With ProfiNet in use, the guard interval list is cut down to the single 800
                // entry and that value is selected outright, not merely attempted as in the else
                // branch.
                if (WlanDistanceConfigurationHelper.HasProfiNet(model))
                {
                    availableValues = new List<string>
                    {
                        GuardIntervalPair.GuardInterval800Nm.TextId
                    };
                    SetAvailableValuesAndSelectValue(guardIntervallOption, availableValues);
                }
                else
                {
                    guardIntervallOption.Visible = true;
                    SetAvailableValuesAndTrySelectValue(guardIntervallOption, availableValues);
                }
            }
            else
            {
                ClearAndHideOption(guardIntervallOption);
            }
        }

        private void SetValuesAndVisibilityForChannelWidthOption(
            UserSelectionConfiguratorOptionalString countryOption,
            UserSelectionConfiguratorOptionalString ieeeStandardOption,
            UserSelectionConfiguratorOptionalString wlanChannelOption,
            UserSelectionConfiguratorOptionalString profiNetOption,
            UserSelectionConfiguratorOptionalString channelWidthOption)
        {
            // The width option needs a country, a standard of 11n or 11ac, a channel and a
            // ProfiNet choice.
            if (ShowChannelWidthOption(countryOption, wlanChannelOption, ieeeStandardOption, profiNetOption))
            {
                List<string> availableValues;

                // The ProfiNet IPcf choice pins the width to the single 20 MHz entry and selects
                // it, ignoring the country and channel lookup below.
                if (profiNetOption.Value == ProfinetPair.ProfinetIPcf.TextId)
                {
                    availableValues = new List<string>
                    {
                        "WlanDistanceCalculator.Settings.ChannelWidth.20MHz"
                    };

                    SetAvailableValuesAndSelectValue(channelWidthOption, availableValues);
                }
                else
                {
                    // The channel is stored as a string, so it is converted back to an int with
                    // the invariant culture for the product service lookup. For example, the value
                    // "36" becomes 36.
                    availableValues = _wlanDistanceConfiguratorMetaInfos.ProductService.GetChannelWidthList(
                        countryOption.Value,
                        ieeeStandardOption.Value,
                        InvariantCultureConverter.StringToInt(wlanChannelOption.Value)).ToList();
                    SetAvailableValuesAndTrySelectValue(channelWidthOption, availableValues);
                }

                channelWidthOption.Visible = true;
            }
            else
            {
                ClearAndHideOption(channelWidthOption);
            }
        }

        private void SetValuesAndVisibilityForProfinetOption(UserSelectionConfiguratorOptionalString wlanChannelOption, UserSelectionConfiguratorOptionalString profiNetOption)
        {
            // ProfiNet depends on both visibility and a value of the channel, so a channel that
            // was hidden by the previous step also hides ProfiNet.
            if (wlanChannelOption.Visible && wlanChannelOption.HasValue)
            {
                // The ProfiNet choices are a fixed list from ProfinetPair and do not depend on
                // country or standard.
                var availableValues = ProfinetPair.GetProfinetList().Select(profiNet => profiNet.TextId);

                SetAvailableValuesAndTrySelectValue(profiNetOption, availableValues);
                profiNetOption.Visible = true;
            }
            else
            {
                ClearAndHideOption(profiNetOption);
            }
        }

        private void SetValuesAndVisibilityForWlanChannelOption(
            UserSelectionConfiguratorOptionalString countryOption,
            UserSelectionConfiguratorOptionalString ieeeStandardOption,
            UserSelectionConfiguratorOptionalString wlanChannelOption)
        {
            // Only the standard is tested here, although the lookup also uses the country. This
            // relies on the previous step clearing the standard when no country is set.
            if (ieeeStandardOption.HasValue)
            {
                // Channel numbers come back as ints and are turned into invariant-culture strings,
                // because the option holds its values as strings.
                var availableValues = _wlanDistanceConfiguratorMetaInfos.ProductService.GetChannelList(
                    countryOption.Value,
                    ieeeStandardOption.Value).Select(InvariantCultureConverter.IntToString);
                SetAvailableValuesAndTrySelectValue(wlanChannelOption, availableValues);

                wlanChannelOption.Visible = true;
            }
            else
            {
                ClearAndHideOption(wlanChannelOption);
            }
        }

        private void SetValuesAndVisibilityForIeeeStandardOption(UserSelectionConfiguratorOptionalString countryOption, UserSelectionConfiguratorOptionalString ieeeStandardOption)
        {
            // The standard list is looked up per country, and an earlier selection is kept only if
            // it is still offered.
            if (countryOption.HasValue)
            {
                var availableValues = _wlanDistanceConfiguratorMetaInfos.ProductService.GetIeeeStandardList(countryOption.Value);
                SetAvailableValuesAndTrySelectValue(ieeeStandardOption, availableValues);

                ieeeStandardOption.Visible = true;
            }
            else
            {
                ClearAndHideOption(ieeeStandardOption);
            }
        }

        /// <summary>
        /// Unlike the channel-width check, this check does not look at the country, the channel or
        /// ProfiNet. It relies on the channel width having been cleared when those are missing.
        /// </summary>
        private static bool ShowGuardIntervalOption(UserSelectionConfiguratorOptionalString ieeeStandardOption, UserSelectionConfiguratorOptionalString channelWidthOption)
        {
            return channelWidthOption.HasValue && ieeeStandardOption.HasValue &&
                   (CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeStandardOption.Value) || CsvResourceConstants.IeeeStandards.IsStandard11Ac(ieeeStandardOption.Value));
        }

        private static bool ShowChannelWidthOption(
            UserSelectionConfiguratorOptionalString countryOption,
            UserSelectionConfiguratorOptionalString wlanChannelOption,
            UserSelectionConfiguratorOptionalString ieeeStandardOption,
            UserSelectionConfiguratorOptionalString profiNetOption)
        {
            // The channel-width check tests HasValue on all four upstream options plus the
            // standard family. A standard other than 11n or 11ac hides the width, and through it
            // the guard interval.
            return countryOption.HasValue && wlanChannelOption.HasValue && ieeeStandardOption.HasValue && profiNetOption.HasValue &&
                   (CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeStandardOption.Value) || CsvResourceConstants.IeeeStandards.IsStandard11Ac(ieeeStandardOption.Value));
        }

        /// <summary>
        /// This resets an option fully by emptying its choices, dropping its value and hiding it.
        /// Leaving any of the three in place could let a later step or the UI see a stale option.
        /// </summary>
        private static void ClearAndHideOption(UserSelectionConfiguratorOptionalString option)
        {
            option.AvailableValues.Clear();
            option.ClearValue();
            option.Visible = false;
        }
    }
}
