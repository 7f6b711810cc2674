/*
 * Evaluates a wireless link between two participants: the radio settings chosen in the graph model
 * (country, IEEE standard, channel, data rate, channel width, guard interval) and catalogue data
 * from the product service drive every figure. Frequency is resolved first, and it picks the 2 GHz
 * or 5 GHz property names for antenna gain and attenuation. EIRP is the capped transmit power plus
 * antenna gain minus cable and accessory loss. EIRP then combines with free-space loss and the
 * receiving side's gain and loss to give a received signal, from which the signal ratio, reserve
 * and error statuses follow. Each lookup falls back to 0 or null when a required setting is
 * missing, so partial input yields neutral numbers rather than exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using static Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper.WlanDistanceStructureHelper;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper
{
    public static class WlanDistanceConfigurationHelper
    {
        #region Constants

        /// <summary>
        /// Speed of light in metres per second; CalcFreeSpaceLoss divides it by the frequency in
        /// hertz to get the wavelength in metres.
        /// </summary>
        private const double LightSpeed = 299792458D;

        public const string ClientModules = "WlanDistanceCalculator.Catalogue.ClientModules";

        public const string SelectionDefaultValue = "WlanDistanceCalculator.DefaultValues.PleaseSelect";

        /// <summary>
        /// Frequencies here are in MHz. Any frequency below 4900 uses the 2 GHz property names,
        /// including 0, which GetFrequency returns when settings are incomplete.
        /// </summary>
        private const int FrequencyBandLimitFor5Ghz = 4900;
        #endregion

        #region Public Members

        /// <summary>
        /// Check with profinet
        /// ENGDPTSTA-6842
        /// check for plugged-in participant
        /// </summary>
        /// <param name="productService"></param>
        /// <param name="mlfb"></param>
        /// <param name="ipcfProfinet"></param>
        /// <returns></returns>
        public static bool CheckProfinetAllowsParticipant(IProductService productService, string mlfb, bool ipcfProfinet)
        {
            // Without the Profinet setting every participant is accepted, whatever its article
            // number.
            if (!ipcfProfinet)
            {
                return true;
            }
            // Exact string match against the fixed blocklist declared at the end of the class.
            if (MlfbsParticipantNotAllowedByProfinet.Contains(mlfb))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the free-space path loss as a negative dB value, so callers add it rather than
        /// subtract it.
        /// </summary>
        public static double CalcFreeSpaceLoss(int distanceInMeter, int frequency)
        {
            // A zero distance would make the logarithm argument zero, so 0 dB is returned instead.
            if (distanceInMeter == 0)
            {
                return 0;
            }

            // The frequency arrives in MHz and is scaled to Hz. For example, 2412 MHz gives
            // 2.412e9 Hz, and a wavelength of about 0.1243 m.
            var freqValue = (double)frequency * System.Math.Pow(10, 6);
            var waveLength = LightSpeed / freqValue;

            // Worked example: 100 m at 2412 MHz gives 4π·100/0.1243 ≈ 10110, log10 ≈ 4.005, so the
            // result is about −80.1 dB.
            return -20 * System.Math.Log10(4D * System.Math.PI * distanceInMeter / waveLength);
        }

        /// <summary>
        /// Returns half of √(λ·d) in metres, with λ taken from the current channel frequency. Zero
        /// distance short-circuits to 0.
        /// </summary>
        public static double CalcRadiusFresnelZone(IGraph model, IProductService productService, int distance)
        {
            if (distance == 0)
            {
                return 0;
            }

            // The MHz value times 1000 makes 299792.458 / frequency equal to the wavelength in
            // metres. For 2412 MHz that is 2412000, giving λ ≈ 0.1243 m.
            var frequency = GetFrequency(model, productService) * 1000;

            // Worked example: λ ≈ 0.1243 m and distance 100 give √12.43 ≈ 3.53, halved to about
            // 1.76.
            return System.Math.Sqrt(299792.458 / frequency * distance) / 2;
        }

        /// <summary>
        /// Computes the level arriving at the receiver from the sender's EIRP and the negative
        /// free-space loss. The receiver's own cable and accessory attenuation is subtracted and
        /// its antenna gain added.
        /// </summary>
        public static double CalcRecievedSignal(IGraph model, WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos, 
            string receiver, string sender, double eirp, double freeSpaceLoss)
        {
            // The helper is bound to the receiver's antenna page before use.
            // GetParticipantAttenuation binds it again to the same page.
            var cableHelper = new CableHelper(wlanDistanceConfiguratorMetaInfos);
            cableHelper.SetDependedOnProperties(model, GetAntennaPageName(receiver));

            // A level is only meaningful when both ends have a device selected. Otherwise 0 is
            // returned.
            if (!GetDeviceMlfbOption(model, receiver).HasValue)
            {
                return 0;
            }

            if (!GetDeviceMlfbOption(model, sender).HasValue)
            {
                return 0;
            }

            var participantAttenuation = GetParticipantAttenuation(model, wlanDistanceConfiguratorMetaInfos.ProductService,
                                                                   cableHelper, receiver);

            var antennaGain = GetAntennaGain(model, wlanDistanceConfiguratorMetaInfos.ProductService, GetAntennaPageName(receiver));

            // Worked example: EIRP 18, free-space loss −80.1, receiver attenuation 2 and gain 5
            // give about −59.1.
            return eirp + freeSpaceLoss - participantAttenuation + InvariantCultureConverter.StringToDouble(antennaGain);
        }

        /// <summary>
        /// Calculates the Percentage the overhall 
        /// Where:
        /// -43 (2^5 mW) = FULL BARS, 100% Signal Quality
        /// -95 (2^1 mW) = NO BARS, 0% Signal Quality
        /// </summary>
        /// <param name="currentRecievedSignal"></param>
        /// <returns></returns>
        public static int CalcRecivedSignalRatio(double currentRecievedSignal)
        {
            // 43 (2^5 mW) = FULL BARS
            if (currentRecievedSignal >= -43)
            {
                // Any level at or above −43 counts as full signal.
                return 100;
            }

            // for overAll from -88 to -43: (x + 95) * 1,89 + 2,62
            if (currentRecievedSignal < -43 && currentRecievedSignal >= -88)
            {
                // Linear segment for −88 to just below −43. For example, −60 gives
                // (35·189+262)/100 = 68.77, truncated to 68, and −88 gives 15. Below −88 the
                // fallback (x+95)·2 applies, so −90 gives 10, and −95 or lower is clamped to 0.
                return (int)(((currentRecievedSignal + 95) * 189 + 262) / 100);
            }

            // value * 2                    0               %
            return System.Math.Max((int)((currentRecievedSignal + 95) * 2), 0);
        }

        /// <summary>
        /// EIRP is the transmit power capped by the selected attenuation setting, plus antenna
        /// gain, minus cable and accessory loss. For example, power 18 with setting "15", gain 5
        /// and loss 2 gives 15 + 5 − 2 = 18.
        /// </summary>
        public static double CalculateEirp(IGraph model, IProductService productService,
                                           CableHelper cableHelper, string sendingParticipantName)
        {
            var antennaPageName = GetAntennaPageName(sendingParticipantName);

            var transmitPowerAttenuationOption = GetTransmitPowerAttenuationOption(model, sendingParticipantName);
            // No transmit power setting for the sender means no EIRP at all, so 0 is returned
            // before any catalogue lookup.
            if (null == transmitPowerAttenuationOption || !transmitPowerAttenuationOption.HasValue)
            {
                return 0;
            }

            var transmitPower = GetTransmitPower(productService, model, sendingParticipantName);

            var antennaGain = GetAntennaGain(model, productService, antennaPageName);

            var participantAttenuation = GetParticipantAttenuation(model, productService, cableHelper, sendingParticipantName);

            // When GetTransmitPower falls back to 0 for incomplete settings, Min yields 0 and only
            // gain minus loss remains.
            return System.Math.Min(transmitPower, InvariantCultureConverter.StringToDouble(transmitPowerAttenuationOption.Value))
                + InvariantCultureConverter.StringToDouble(antennaGain)
                - participantAttenuation;
        }

        /// <summary>
        /// Compares the computed EIRP with the maximum the product service allows for the device's
        /// article groups under the current country, standard and channel.
        /// </summary>
        public static ErrorStatus CalculateEirpErrorStatus(IGraph model, double currentEirp, string sendingParticipantName, IProductService productService)
        {
            var deviceMlfbOption = GetDeviceMlfbOption(model, sendingParticipantName);
            if (null == deviceMlfbOption || !deviceMlfbOption.HasValue)
            {
                return ErrorStatus.Error;
            }

            var countryOption = GetCountryOption(model);
            var standardOption = GetIeeeStandardOption(model);
            var channelOption = GetWlanChannelOption(model);

            if (!countryOption.HasValue || !standardOption.HasValue || !channelOption.HasValue)
            {
                return ErrorStatus.Error;
            }

            // The limit is looked up by the article group names of the sending device, not by its
            // article number directly.
            var articleNames = productService.GetArticleGroupNames(deviceMlfbOption.Value).ToList();
            var maxEirp = productService.GetDbm(articleNames, countryOption.Value, standardOption.Value, InvariantCultureConverter.StringToInt(channelOption.Value));

            // A value exactly equal to the limit still counts as Ok. Only exceeding it is an
            // Error.
            return currentEirp > maxEirp ? ErrorStatus.Error : ErrorStatus.Ok;
        }

        /// <summary>
        /// The level must lie between the receiver sensitivity and −40 inclusive. For example, with
        /// sensitivity −80, −70 is Ok, while −35 and −85 are both Error.
        /// </summary>
        public static ErrorStatus CalculateRecievedSignalErrorStatus(double currentRecievedSignal, bool withProfinet, IProductService productService, IGraph model, string mlfb)
        {
            // With Profinet the floor is fixed at −65. Otherwise GetRecieverSensitivity looks it
            // up, and it returns 0 when no Profinet option is set; every level then fails one of
            // the two checks.
            var recieverSensitivity = withProfinet ? -65 : GetRecieverSensitivity(productService, model, mlfb);

            // Levels stronger than −40 are rejected as too high regardless of sensitivity.
            if (currentRecievedSignal > -40)
            {
                return ErrorStatus.Error;
            }
            if (currentRecievedSignal < recieverSensitivity)
            {
                return ErrorStatus.Error;
            }
            return ErrorStatus.Ok;
        }

        /// <summary>
        /// Returns how far the received level lies above the receiver sensitivity. A positive
        /// number means margin and a negative one means a shortfall.
        /// </summary>
        public static double CalculateTransmissionReserve(IProductService productService, IGraph model, string sendingParticipantName, double recievedSignal, string mlfb)
        {
            if (string.IsNullOrEmpty(sendingParticipantName))
            {
                return 0;
            }

            var recieverSensitivity = GetRecieverSensitivity(productService, model, mlfb);


            // Equivalent to received minus sensitivity. For example, received −60 with sensitivity
            // −80 gives 20.
            return (recieverSensitivity - recievedSignal) * -1;
        }

        /// <summary>
        /// Grades the reserve with fixed thresholds. An unset Profinet option is always an Error.
        /// </summary>
        public static ErrorStatus CalculateTransmissionReserveErrorStatus(IGraph model, double currentReserve)
        {
            var profiNetOption = GetProfiNetOption(model);
            if (!profiNetOption.HasValue)
            {
                return ErrorStatus.Error;
            }

            // In the Profinet case only a reserve below −65 is an Error, and no Warning is
            // produced.
            if (profiNetOption.Value == ProfinetPair.ProfinetIPcf.TextId)
            {
                return currentReserve < -65 ? ErrorStatus.Error : ErrorStatus.Ok;
            }

            // Otherwise, 20 or more is Ok, 10 up to 20 is Warning, and less than 10 is Error. For
            // example, 15 gives Warning.
            if (currentReserve >= 20)
            {
                return ErrorStatus.Ok;
            }
            return currentReserve >= 10 ? ErrorStatus.Warning : ErrorStatus.Error;
        }

        /// <summary>
        /// True when the MHz frequency falls inside the article's 2 GHz range or either of its two
        /// 5 GHz bands, with all bounds inclusive.
        /// </summary>
        public static bool FrequencyFits(int frequency, string catalogItemMlfb, IProductService productService)
        {
            return FrequencyFitsFor2Ghz(frequency, catalogItemMlfb, productService) ||
                   FrequencyFitsFor5Ghz(frequency, catalogItemMlfb, productService);
        }

        private static bool FrequencyFitsFor2Ghz(int frequency, string catalogItemMlfb, IProductService productService)
        {
            var lowBoundaryFor2Ghz = productService.GetPropertyValueById(catalogItemMlfb, "Antenna2GhzLowerBoundary");
            var upBoundaryFor2Ghz = productService.GetPropertyValueById(catalogItemMlfb, "Antenna2GhzUpperBoundary");


            // Both bounds must exist in the catalogue. An article lacking either one never matches
            // this range.
            return !lowBoundaryFor2Ghz.IsNull && !upBoundaryFor2Ghz.IsNull
                && frequency >= lowBoundaryFor2Ghz.AsUnit(Unit.MegaHertz).AsDouble()
                && frequency <= upBoundaryFor2Ghz.AsUnit(Unit.MegaHertz).AsDouble();
        }

        private static bool FrequencyFitsFor5Ghz(int frequency, string catalogItemMlfb, IProductService productService)
        {
            var lowBoundaryBand1GhzFor5Ghz = productService.GetPropertyValueById(catalogItemMlfb, "Antenna5GhzBand1LowerBoundary");
            var upBoundaryBand1GhzFor5Ghz = productService.GetPropertyValueById(catalogItemMlfb, "Antenna5GhzBand1UpperBoundary");


            // The first 5 GHz band is tried first. A match there skips the lookups for the second
            // band.
            if (!lowBoundaryBand1GhzFor5Ghz.IsNull && !upBoundaryBand1GhzFor5Ghz.IsNull
                && frequency >= lowBoundaryBand1GhzFor5Ghz.AsUnit(Unit.MegaHertz).AsDouble()
                && frequency <= upBoundaryBand1GhzFor5Ghz.Abs().AsUnit(Unit.MegaHertz).AsUnit(Unit.MegaHertz).AsDouble())
            {
                return true;
            }

            // Second 5 GHz band, checked with the same inclusive, both-bounds-present rule.
            var lowBoundaryBand2GhzFor5Ghz = productService.GetPropertyValueById(catalogItemMlfb, "Antenna5GhzBand2LowerBoundary");
            var upBoundaryBand2GhzFor5Ghz = productService.GetPropertyValueById(catalogItemMlfb, "Antenna5GhzBand2UpperBoundary");

            return !lowBoundaryBand2GhzFor5Ghz.IsNull && !upBoundaryBand2GhzFor5Ghz.IsNull
                && frequency >= lowBoundaryBand2GhzFor5Ghz.AsUnit(Unit.MegaHertz).AsDouble()
                && frequency <= upBoundaryBand2GhzFor5Ghz.AsUnit(Unit.MegaHertz).AsDouble();
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Adds the catalogue attenuation of fixed accessory articles for each accessory switched
        /// on for the antenna. Unset or false options contribute 0, and both selected give the sum
        /// of the two.
        /// </summary>
        private static double GetAccessoryAttenuation(IGraph model, string antennaName, string attenuationPropertyName, IProductService productService)
        {
            var accessoryAttenuation = 0d;
            var panelFeedthroughOption = GetPanelFeedthroughOption(model, antennaName);
            var lightningProtectionOption = GetLightningProtectionOption(model, antennaName);

            // The same frequency-dependent property name as the cables is read, so accessory loss
            // matches the active band.
            if (panelFeedthroughOption.HasValue && panelFeedthroughOption.Value)
            {
                accessoryAttenuation += GetDoubleFromProductService(productService, "6GK5798-2PP00-2AA6", attenuationPropertyName);
            }
            if (lightningProtectionOption.HasValue && lightningProtectionOption.Value)
            {
                accessoryAttenuation += GetDoubleFromProductService(productService, "6GK5798-2LP10-2AA6", attenuationPropertyName);
            }
            return accessoryAttenuation;
        }

        /// <summary>
        /// Extra gain for multiple antennas: 2 antennas add 3, 3 antennas add 4.5, and any other
        /// count or an unset option adds 0.
        /// </summary>
        private static double GetAntennaCountBonus(UserSelectionConfiguratorOptionalString antennaAmountOption)
        {
            if (null == antennaAmountOption || !antennaAmountOption.HasValue)
            {
                return 0;
            }

            var number = InvariantCultureConverter.StringToInt(antennaAmountOption.Value);

            if (number == 2)
            {
                return 3;
            }

            return number == 3 ? 4.5 : 0;
        }

        /// <summary>
        /// Returns the antenna gain as text for the given antenna page. Null means no gain could be
        /// determined.
        /// </summary>
        public static string GetAntennaGain(IGraph model, IProductService productService, string antennaPageName)
        {
            if (antennaPageName == null)
            {
                return null;
            }
            var currentFrequency = GetFrequency(model, productService);

            var antennaOption = GetAntennaMlfbOption(model, antennaPageName);
            var participantOption = GetDeviceMlfbOption(model, GetParticipantPageName(antennaPageName));

            // Picks the 2 GHz or 5 GHz gain property by the current frequency. An unresolved
            // frequency of 0 falls into the 2 GHz case.
            var antennaName = currentFrequency < FrequencyBandLimitFor5Ghz ? "AntennaGain2GHz" : "AntennaGain5GHz";


            double currentAntennaGain;

            // With no external antenna selected, the answer depends on the participant on the
            // matching device page. If none is selected, null is returned.
            if (!antennaOption.HasValue || string.IsNullOrEmpty(antennaOption.Value))
            {
                if (!participantOption.HasValue || string.IsNullOrEmpty(participantOption.Value))
                {
                    return null;
                }
                // When the catalogue returns an internal antenna count object for the device, the
                // gain text is the fixed "2". Otherwise it is null.
                var realAntennaCount = productService.GetPropertyValueById(participantOption.Value, "AntennaInternalCount");

                return null != realAntennaCount ? "2" : null;
            }

            // The catalogue gain for the selected antenna is parsed invariantly and then raised by
            // the multi-antenna bonus.
            currentAntennaGain = InvariantCultureConverter.StringToDouble(productService.GetPropertyValueById(antennaOption.Value, antennaName).AsString());
            var antennaCountBonus = GetAntennaCountBonus(GetAntennaAmountOption(model, antennaPageName));

            currentAntennaGain += antennaCountBonus;

            // The result is formatted with the locale component's current culture, not the
            // invariant culture.
            var culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            return currentAntennaGain.ToString(culture.CurrentCulture);
        }

        /// <summary>
        /// Only "DevicePage1" maps to the first antenna page. Every other input, including null,
        /// maps to "AntennaPage2".
        /// </summary>
        public static string GetAntennaPageName(string nameParticipantPage) => nameParticipantPage == "DevicePage1" ? "AntennaPage1" : "AntennaPage2";

        private static double GetDoubleFromProductService(IProductService productService, string mlfb, string propertyName)
        {
            return productService.GetArticlePropertyValue(mlfb, propertyName).AsDouble();
        }

        /// <summary>
        /// Resolves the channel frequency in MHz from country, standard and channel. Any missing
        /// setting yields 0, which callers treat as unknown.
        /// </summary>
        public static int GetFrequency(IGraph model, IProductService productService)
        {
            var countryOption = GetCountryOption(model);
            var standardOption = GetIeeeStandardOption(model);
            var channelOption = GetWlanChannelOption(model);

            if (!countryOption.HasValue || !standardOption.HasValue || !channelOption.HasValue)
            {
                return 0;
            }

            return productService.GetFrequencyOfChannel(countryOption.Value, standardOption.Value, InvariantCultureConverter.StringToInt(channelOption.Value));
        }

        /// <summary>
        /// Builds display text for a standard. Empty input gives an empty string.
        /// </summary>
        public static string GetIeeeStandardText(string ieeeStandard, ITextAppComponent textAppComponent)
        {
            if (string.IsNullOrEmpty(ieeeStandard))
            {
                return string.Empty;
            }
            var frequencyBand = CsvHelper.GetFrequencyBandByIeeeStandard(ieeeStandard);

            // Standards with no known frequency band show only their localized text. Otherwise the
            // text is the default-WLAN label, the standard and the localized band in parentheses.
            return string.IsNullOrEmpty(frequencyBand)
                ? textAppComponent.GetText(ieeeStandard)
				: $"{textAppComponent.GetText("WlanDistanceCalculator.Summary.Settings.DefaultWlan")} {ieeeStandard} ({textAppComponent.GetText(frequencyBand)})";
        }

        /// <summary>
        /// Summe der Kabeldämpfung + Summe der Zubehördämpfung
        /// </summary>
        /// <param name="model"></param>
        /// <param name="productService"></param>
        /// <param name="cableHelper"></param>
        /// <param name="participantName"></param>
        /// <returns></returns>
        public static double GetParticipantAttenuation(IGraph model,
                                                       IProductService productService,
                                                       CableHelper cableHelper,
                                                       string participantName)
        {
            // Sums the attenuation of every selected cable segment on the participant's antenna
            // side, plus accessory attenuation, for the active frequency band.
            if (participantName == null)
            {
                return 0;
            }
            // if not all settings are given, no loss can be calulated
            var countryOption = GetCountryOption(model);
            var standardOption = GetIeeeStandardOption(model);
            var channelOption = GetWlanChannelOption(model);

            // Without country, standard and channel the band is unknown, so no loss is reported.
            if (!countryOption.HasValue || !standardOption.HasValue || !channelOption.HasValue)
            {
                return 0;
            }

            var antennaPageName = GetAntennaPageName(participantName);

            // Binds the cable helper to this antenna page so the cable lists it returns belong to
            // this antenna's selections.
            cableHelper.SetDependedOnProperties(model, antennaPageName);

            // for each cable section: find selected cable section type mlfb
            var usedCableOptions = GetUsedCableOptions(model, antennaPageName);

            var usedCables = new List<string>();
            // Each cable option's value is a length. GetCableList supplies parallel sequences of
            // available lengths and matching cable article numbers.
            foreach (var usedCableMfbTuple in usedCableOptions)
            {
                var cableList = cableHelper.GetCableList(usedCableMfbTuple);

                if (cableList == null)
                {
                    continue;
                }

                var cableLengths = cableList.Item1.ToList();
                var cables = cableList.Item2.ToList();

                if (!cableLengths.Any() || !cables.Any())
                {
                    continue;
                }
                // The selected length is parsed with double.Parse, so it follows the current
                // culture, and an empty value becomes 0. It is then matched in the unit of the
                // first available length. The index found in the lengths list selects the cable at
                // the same position.
                var indexOfCableLength = cableLengths
                    .IndexOf(ValueWithUnit.Create(
                        string.IsNullOrEmpty(usedCableMfbTuple.Value) ? 0 : double.Parse(usedCableMfbTuple.Value),
                        cableLengths.First().Unit));

                // A length not offered in the list adds no cable and no attenuation.
                if (indexOfCableLength != -1)
                {
                    // and store it i a list
                    usedCables.Add(cables.ElementAt(indexOfCableLength));
                }
            }

            // With no matched cables the method returns 0 here, so accessory attenuation is not
            // counted either.
            if (!usedCables.Any())
            {
                return 0;
            }

            var frequency = GetFrequency(model, productService);

            // Same band switch as the antenna gain: below 4900 MHz, including 0, reads the 2 GHz
            // attenuation.
            var attenuationPropertyName = frequency < FrequencyBandLimitFor5Ghz ? "Attenuation2GHz" : "Attenuation5GHz";

            // get accessory attenuation (lightning protection, panel feedthrough)
            var accessoryAttenuation = GetAccessoryAttenuation(model, antennaPageName, attenuationPropertyName, productService);

            // Worked example: two cables at 1.5 and 0.8 plus a panel feedthrough at 0.5 give 2.8.
            return usedCables.Sum(cableMlfb =>
                GetDoubleFromProductService(productService, cableMlfb, attenuationPropertyName)) + accessoryAttenuation;
        }

        /// <summary>
        /// Inverse of GetAntennaPageName: only "AntennaPage1" maps to "DevicePage1", and everything
        /// else maps to "DevicePage2".
        /// </summary>
        public static string GetParticipantPageName(string nameAntennaPage) => nameAntennaPage == "AntennaPage1" ? "DevicePage1" : "DevicePage2";


        /// <summary>
        /// Returns 0 when the Profinet option is unset, and the fixed −65 in the Profinet case.
        /// Otherwise the catalogue value for the current radio settings is used.
        /// </summary>
        private static double GetRecieverSensitivity(IProductService productService, IGraph model, string mlfb)
        {
            // get the participant
            var profiNetOption = GetProfiNetOption(model);
            if (!profiNetOption.HasValue)
            {
                return 0;
            }

            return profiNetOption.Value == ProfinetPair.ProfinetIPcf.TextId
                ? -65
                : GetRecieverSensitivityInternal(productService, model, mlfb);
        }

        /// <summary>
        /// Channel width and guard interval are optional and passed on as null when unset. Country,
        /// standard and data rate are required, or 0 is returned.
        /// </summary>
        private static double GetRecieverSensitivityInternal(IProductService productService, IGraph model, string mlfb)
        {
            var countryOption = GetCountryOption(model);
            var standardOption = GetIeeeStandardOption(model);
            var channelWidthOption = GetChannelWidthOption(model);
            var guardIntervallOption = GetGuardIntervallOption(model);
            var dataRateOption = GetDataRateOption(model);

            // The frequency is computed before the required-settings check. It may be 0 when no
            // channel is selected, and it is still passed to the lookup.
            var channelWidthValue = channelWidthOption.HasValue ? channelWidthOption.Value : null;
            var guardIntervalue = guardIntervallOption.HasValue ? guardIntervallOption.Value : null;

            var frequency = GetFrequency(model, productService);

            if (!countryOption.HasValue || !standardOption.HasValue || !dataRateOption.HasValue)
            {
                return 0;
            }

            return productService.GetReceiverSensitivity(standardOption.Value, dataRateOption.Value, frequency, 
                                                         channelWidthValue, mlfb, GuardIntervalPair.GetGuardIntervalValue(guardIntervalue));
        }

        /// <summary>
        /// Looks up the single transmit power value for the sender under the current settings.
        /// Incomplete settings yield 0.
        /// </summary>
        private static double GetTransmitPower(IProductService productService, IGraph model, string sendingParticipantName)
        {
            var countryOption = GetCountryOption(model);
            var standardOption = GetIeeeStandardOption(model);
            var channelOption = GetWlanChannelOption(model);
            var channelWidthOption = GetChannelWidthOption(model);
            var guardIntervalOption = GetGuardIntervallOption(model);
            var participantMlfbOption = GetDeviceMlfbOption(model, sendingParticipantName);

            // Guard interval and channel width are mandatory only for the 11n standard. For other
            // standards they may be missing.
            if (!countryOption.HasValue
                || !channelOption.HasValue
                || !standardOption.HasValue
                || (CsvResourceConstants.IeeeStandards.IsStandard11N(standardOption.Value) && (!guardIntervalOption.HasValue || !channelWidthOption.HasValue)))
            {
                return 0;
            }

            var dataRateOption = GetDataRateOption(model);
            if (!dataRateOption.HasValue)
            {
                return 0;
            }
            // Unset channel width is passed as an empty string and an unset guard interval as
            // null, while the channel text is converted to an integer.
            return productService.GetTransmitpowerSingle(countryOption.Value, standardOption.Value, InvariantCultureConverter.StringToInt(channelOption.Value),
                                                         dataRateOption.Value, channelWidthOption.HasValue ? channelWidthOption.Value : string.Empty, participantMlfbOption.Value, guardIntervalOption.HasValue ? GuardIntervalPair.GetGuardIntervalValue(guardIntervalOption.Value) : null);
        }

        /// <summary>
        /// Produces 16 invariant-formatted entries, from "20" down to "5".
        /// </summary>
        public static IEnumerable<string> GetTransmitPowerAttenuationStringList()
        {
            // range of props
            // reversed from 20-5
            return Enumerable.Range(5, 16).Select(value => InvariantCultureConverter.IntToString(value)).Reverse();
        }

        /// <summary>
        /// returns list of all used cables for a given antenna
        /// </summary>
        /// <param name="model"></param>
        /// <param name="antennaName"></param>
        /// <returns></returns>
        private static IEnumerable<UserSelectionConfiguratorOptionalString> GetUsedCableOptions(IGraph model, string antennaName)
        {
            // Collects the six possible cable segments of an antenna in a fixed order, keeping
            // only those with a selection. The order has no effect on the summed attenuation.
            var usedCableOptions = new List<UserSelectionConfiguratorOptionalString>();

            var selectedCableOption = GetCableOption(model, antennaName, "CableAccessPointToAntenna");
            if (selectedCableOption.HasValue)
            {
                usedCableOptions.Add(selectedCableOption);
            }

            selectedCableOption = GetCableOption(model, antennaName, "CableAccessPointToPanelFeedthrough");
            if (selectedCableOption.HasValue)
            {
                usedCableOptions.Add(selectedCableOption);
            }

            selectedCableOption = GetCableOption(model, antennaName, "CableAccessPointToLightningProtection");
            if (selectedCableOption.HasValue)
            {
                usedCableOptions.Add(selectedCableOption);
            }

            selectedCableOption = GetCableOption(model, antennaName, "CablePanelFeedthroughToAntenna");
            if (selectedCableOption.HasValue)
            {
                usedCableOptions.Add(selectedCableOption);
            }

            selectedCableOption = GetCableOption(model, antennaName, "CablePanelFeedthroughToLightningProtection");
            if (selectedCableOption.HasValue)
            {
                usedCableOptions.Add(selectedCableOption);
            }

            selectedCableOption = GetCableOption(model, antennaName, "CableLightningProtectionToAntenna");
            if (selectedCableOption.HasValue)
            {
                usedCableOptions.Add(selectedCableOption);
            }

            return usedCableOptions;
        }

        /// <summary>
        /// Display text for a channel. Empty input gives an empty string, and an unresolved
        /// frequency shows only the localized channel value.
        /// </summary>
        public static string GetWlanChannelText(string wlanChannelValue, IProductService productService, IGraph model, ITextAppComponent textAppComponent)
        {
            if (string.IsNullOrEmpty(wlanChannelValue))
            {
                return string.Empty;
            }
            var currentFrequency = GetFrequency(model, productService);

            if (currentFrequency == 0)
            {
                return textAppComponent.GetText(wlanChannelValue);
            }

            // The frequency and unit symbol are joined without a space. For example, channel "6"
            // at frequency 2437 reads as the channel label, then "6 (2437" followed by the
            // localized MHz symbol and ")".
            return string.Format("{0} {1} ({2}{3})",
                                 textAppComponent.GetText("WlanDistanceCalculator.Settings.Channel"),
                                 wlanChannelValue,
                                 currentFrequency,
                                 textAppComponent.GetText(Unit.MegaHertz.Symbol));
        }


        /// <summary>
        /// True when the article belongs to any of the four listed article groups. Checks stop at
        /// the first match.
        /// </summary>
        public static bool IsAccessPoint(IProductService productService, string mlfb)
        {
            if (productService.IsMemberOfArticleGroup(mlfb, "SCALANCE_W760"))
            {
                return true;
            }

            if (productService.IsMemberOfArticleGroup(mlfb, "SCALANCE_W770"))
            {
                return true;
            }

            if (productService.IsMemberOfArticleGroup(mlfb, "SCALANCE_W780"))
            {
                return true;
            }

            return productService.IsMemberOfArticleGroup(mlfb, "SCALANCE_W1788");
        }

        /// <summary>
        /// A missing article number counts as having no internal antenna. Otherwise any internal
        /// antenna count above 0 does.
        /// </summary>
        public static bool IsAntennaInternal(IProductService productService, string participantMlfb)
        {
            if (string.IsNullOrEmpty(participantMlfb))
            {
                return false;
            }
            var antennaInternalCount = productService.GetPropertyValueById(participantMlfb, "AntennaInternalCount");
            return antennaInternalCount.AsInt() > 0;
        }

        /// <summary>
        /// Reads the boolean support flag for the selected standard from the article. No standard
        /// or no article gives false.
        /// </summary>
        public static bool IsIeeeStandardSupportedByMlfb(IProductService productservice, string mlfb, UserSelectionConfiguratorOptionalString standardOption)
        {
            if (!standardOption.HasValue || string.IsNullOrEmpty(mlfb))
            {
                return false;
            }

            // A standard with no entry in the property-key mapping raises
            // ArgumentOutOfRangeException instead of returning false.
            if (!CsvResourceConstants.IeeeStandards.StandardValueToArticlePropertyKeyMapping.TryGetValue(
                standardOption.Value, out var propertyKey))
            {
                throw new ArgumentOutOfRangeException("Unknown IEEE Standard: " + standardOption.Value);
            }

            return productservice.GetPropertyValueById(mlfb, propertyKey).AsBool();
        }

        /// <summary>
        /// True only when the Profinet option is set and equals the IPcf text id. Any other choice
        /// or none gives false.
        /// </summary>
        public static bool HasProfiNet(IGraph model)
        {
            var profiNetOption = GetProfiNetOption(model);
            return profiNetOption.HasValue && profiNetOption.ValueIsEqualTo(ProfinetPair.ProfinetIPcf.TextId);
        }
        #endregion


        /// <summary>
        /// ENGDPTSTA-6842
        /// list of Subscribers not allowed if set: cannot be models of greeny products (WLAN profinet)
        /// </summary>
        private static readonly IEnumerable<string> MlfbsParticipantNotAllowedByProfinet = new List<string>
        {
            "6GK5721-1FC00-0AA0",
            "6GK5721-1FC00-0AB0",
            "6GK5761-1FC00-0AA0",
            "6GK5761-1FC00-0AB0"
        };
    }
}
