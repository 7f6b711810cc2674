/*
 * Computes and displays link results for two participants identified by the option names
 * DevicePage1 and DevicePage2. Each model change or Refresh call runs SetResults, which first
 * calls SetResultValues. For both directions, SetResultValues computes EIRP, received signal and,
 * without PROFINET, transmit power reserve, and wraps each value in a ResultObjectViewModel with a
 * status and a localized text. SetHeaderInfoText then reads those result properties, folds them
 * into one overall status and a joined header text, and writes the WlanConfigurationComplete
 * property on the current device. The result properties are the state the two steps share, so the
 * values must be set before the header is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Result
{
    /// <summary>
    /// Page view model for the result page. Its properties are filled only by SetResults, never by
    /// the constructor, so every result property stays null until the first model change or
    /// Refresh.
    /// </summary>
    public class ResultViewModel : PageViewModel
    {
        #region Private Fields

        /// <summary>
        /// Format strings for CreateStringWith2DecimalPlaces. {0} receives the rounded number and
        /// {1} the unit; the bracketed variant wraps both in parentheses.
        /// </summary>
        private const string BaseFormatStringWithBrakets = "({0} {1})";
        private const string BaseFormatString = "{0} {1}";

        private bool _configurationCompleted;
        private string _headerInfoText;
        private ResultObjectViewModel _resultEirpParticipant1;
        private ResultObjectViewModel _resultEirpParticipant2;
        private ErrorStatus _resultOverAllStatus;
        private ResultObjectViewModel _resultRecievedSignalParticipant1;
        private ResultObjectViewModel _resultRecievedSignalParticipant2;
        private ResultObjectViewModel _resultTransmitPowerReserveParticipant1;
        private ResultObjectViewModel _resultTransmitPowerReserveParticipant2;
        /// <summary>
        /// Built once from the meta infos and handed to every CalculateEirp call.
        /// </summary>
        private readonly CableHelper _cableHelper;
        private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

        #endregion

        #region C'tor

        /// <summary>
        /// The cast requires core.Model to implement INotifyObjectChanged, otherwise construction
        /// throws InvalidCastException. Every later ObjectChanged event recomputes all results
        /// through OnModelChanged.
        /// </summary>
        public ResultViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel, WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) :
            base(core, pageModel, "WlanDistanceConfigurator", "/Tst.Product;component/WlanDistanceConfigurator/Views/Icons/", null)
        {
            _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
            _cableHelper = new CableHelper(wlanDistanceConfiguratorMetaInfos);
            ((INotifyObjectChanged)core.Model).ObjectChanged += OnModelChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// SetResultValues sets this to false at the start of every run and to true only after all
        /// six results are assigned. SetHeaderInfoText uses it to decide whether the results are
        /// current.
        /// </summary>
        public bool ConfigurationCompleted
        {
            get { return _configurationCompleted; }
            set
            {
                if (_configurationCompleted == value)
                {
                    return;
                }

                _configurationCompleted = value;
                RaisePropertyChanged(nameof(ConfigurationCompleted));
            }
        }


        public string HeaderInfoText
        {
            get { return _headerInfoText; }
            set
            {
                if (_headerInfoText == value)
                {
                    return;
                }

                _headerInfoText = value;
                RaisePropertyChanged(nameof(HeaderInfoText));
            }
        }

        public ResultObjectViewModel ResultEirpParticipant1
        {
            get { return _resultEirpParticipant1; }
            set
            {
                if (Equals(value, _resultEirpParticipant1))
                {
                    return;
                }

                _resultEirpParticipant1 = value;
                RaisePropertyChanged(nameof(ResultEirpParticipant1));
            }
        }

        public ResultObjectViewModel ResultEirpParticipant2
        {
            get { return _resultEirpParticipant2; }
            set
            {
                if (_resultEirpParticipant2 == value)
                {
                    return;
                }

                _resultEirpParticipant2 = value;
                RaisePropertyChanged(nameof(ResultEirpParticipant2));
            }
        }

        /// <summary>
        /// Unlike the other setters, this one has no equality check, so every assignment raises
        /// PropertyChanged even when the status does not change.
        /// </summary>
        public ErrorStatus ResultOverAllStatus
        {
            get { return _resultOverAllStatus; }
            set
            {
                _resultOverAllStatus = value;
                RaisePropertyChanged(nameof(ResultOverAllStatus));
            }
        }

        public ResultObjectViewModel ResultRecievedSignalParticipant1
        {
            get { return _resultRecievedSignalParticipant1; }
            set
            {
                if (Equals(value, _resultRecievedSignalParticipant1))
                {
                    return;
                }

                _resultRecievedSignalParticipant1 = value;
                RaisePropertyChanged(nameof(ResultRecievedSignalParticipant1));
            }
        }

        public ResultObjectViewModel ResultRecievedSignalParticipant2
        {
            get { return _resultRecievedSignalParticipant2; }
            set
            {
                if (Equals(value, _resultRecievedSignalParticipant2))
                {
                    return;
                }

                _resultRecievedSignalParticipant2 = value;
                RaisePropertyChanged(nameof(ResultRecievedSignalParticipant2));
            }
        }

        public ResultObjectViewModel ResultTransmitPowerReserveParticipant1
        {
            get { return _resultTransmitPowerReserveParticipant1; }
            set
            {
                if (Equals(value, _resultTransmitPowerReserveParticipant1))
                {
                    return;
                }

                _resultTransmitPowerReserveParticipant1 = value;
                RaisePropertyChanged(nameof(ResultTransmitPowerReserveParticipant1));
            }
        }

        public ResultObjectViewModel ResultTransmitPowerReserveParticipant2
        {
            get { return _resultTransmitPowerReserveParticipant2; }
            set
            {
                if (Equals(value, _resultTransmitPowerReserveParticipant2))
                {
                    return;
                }

                _resultTransmitPowerReserveParticipant2 = value;
                RaisePropertyChanged(nameof(ResultTransmitPowerReserveParticipant2));
            }
        }

        /// <summary>
        /// Computed on every read, with no backing field. Because of that, OnModelChanged raises
        /// its change notification explicitly. It is the inverse of the PROFINET check that
        /// suppresses the reserve results.
        /// </summary>
        public bool ShowReserve
        {
            get { return !WlanDistanceConfigurationHelper.HasProfiNet(Core.Model); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Validates the EIRP of the named sending participant against the model and product
        /// service. The status text depends only on that status.
        /// </summary>
        private ResultObjectViewModel CreateEirpViewModel(double eirpValue, string sendingParticipantName, string unit)
        {
            ErrorStatus eirpErrorStatus = WlanDistanceConfigurationHelper.CalculateEirpErrorStatus(Core.Model, eirpValue, sendingParticipantName, _wlanDistanceConfiguratorMetaInfos.ProductService);
            string eirp = CreateStringWith2DecimalPlaces(eirpValue, unit);
            return new ResultObjectViewModel(Core, CompositionModel, eirp, eirpErrorStatus, GetEirpStatusText(eirpErrorStatus));
        }

        /// <summary>
        /// The ratio is calculated only to choose between the two error texts in
        /// GetRecievedSignalStatusText. It does not affect the status itself.
        /// </summary>
        private ResultObjectViewModel CreateRecievedSignalViewModel(double recievedSignalValue, bool hasProfiNet, string unit, string mlfb)
        {
            ErrorStatus recievedSignalErrorStatus = WlanDistanceConfigurationHelper.CalculateRecievedSignalErrorStatus(recievedSignalValue, hasProfiNet, _wlanDistanceConfiguratorMetaInfos.ProductService, Core.Model, mlfb);
            string recievedSignal = CreateStringWith2DecimalPlaces(recievedSignalValue, unit);
            int recievedSignalRatioPercentage = WlanDistanceConfigurationHelper.CalcRecivedSignalRatio(recievedSignalValue);
            return new ResultObjectViewModel(Core, CompositionModel, recievedSignal, recievedSignalErrorStatus, GetRecievedSignalStatusText(recievedSignalErrorStatus, recievedSignalRatioPercentage));
        }

        /// <summary>
        /// Called only when there is no PROFINET, through
        /// CalculateAndCreateTransmissionReserveViewModel.
        /// </summary>
        private ResultObjectViewModel CreateTransmissionReserveViewModel(double transmissionReserve, string unit)
        {
            ErrorStatus transmitPowerReserveErrorStatus = WlanDistanceConfigurationHelper.CalculateTransmissionReserveErrorStatus(Core.Model, transmissionReserve);
            string transmitPoweReserve = CreateStringWith2DecimalPlaces(transmissionReserve, unit);
            return new ResultObjectViewModel(Core, CompositionModel, transmitPoweReserve, transmitPowerReserveErrorStatus, GetTransmissionPowerStatusText(transmitPowerReserveErrorStatus));
        }

        /// <summary>
        /// Any status other than Ok, including Warning, yields the "not respected" text.
        /// </summary>
        private string GetEirpStatusText(ErrorStatus errorStatus)
        {
            switch (errorStatus)
            {
                case ErrorStatus.Ok:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.CountriesDirectiveRespected");
                case ErrorStatus.Error:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.CountriesDirectiveNotRespected");
                default:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.CountriesDirectiveNotRespected");
            }
        }

        /// <summary>
        /// Only Error looks at the percentage; Warning and any other value fall to the default
        /// "bad" text.
        /// </summary>
        private string GetRecievedSignalStatusText(ErrorStatus errorStatus, double recievedSignalPercent)
        {
            switch (errorStatus)
            {
                case ErrorStatus.Ok:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.SignalStrenghtPerfect");
                case ErrorStatus.Error:
                    string errorText = "WlanDistanceCalculator.Result.SignalStrenghtBad";
                    // A ratio at or below 60 selects the low text, otherwise the bad text stays.
                    // For example, 45 gives SignalStrenghtLow and 75 gives SignalStrenghtBad.
                    if (recievedSignalPercent <= 60)
                    {
                        errorText = "WlanDistanceCalculator.Result.SignalStrenghtLow";
                    }

                    return Core.TextAppComponent.GetText(errorText);
                default:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.SignalStrenghtBad");
            }
        }

        /// <summary>
        /// This is the only text mapping here with a separate Warning text. The default case maps
        /// like Error.
        /// </summary>
        private string GetTransmissionPowerStatusText(ErrorStatus errorStatus)
        {
            switch (errorStatus)
            {
                case ErrorStatus.Ok:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.ReservePerfect");
                case ErrorStatus.Warning:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.ReserveWarning");
                case ErrorStatus.Error:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.ReserveCritical");
                default:
                    return Core.TextAppComponent.GetText("WlanDistanceCalculator.Result.ReserveCritical");
            }
        }

        /// <summary>
        /// Recomputes results and refreshes ShowReserve, because a model change may switch PROFINET
        /// on or off.
        /// </summary>
        private void OnModelChanged(object sender, ObjectChangedEventArgs e)
        {
            SetResults();
            RaisePropertyChanged(nameof(ShowReserve));
        }

        /// <summary>
        /// Recomputes results but raises no ShowReserve change, unlike OnModelChanged.
        /// </summary>
        public override void Refresh()
        {
            SetResults();
        }

        /// <summary>
        /// Must run after SetResultValues, because it reads ConfigurationCompleted and the result
        /// properties that method just assigned.
        /// </summary>
        private void SetHeaderInfoText()
        {
            // Incomplete input forces Error status, an empty header, and WlanConfigurationComplete
            // set to false. The result properties keep whatever the last complete run assigned.
            if (!ConfigurationCompleted)
            {
                Core.GetCurrentDevice().SetProperty("WlanConfigurationComplete", false, true);
                ResultOverAllStatus = ErrorStatus.Error;
                HeaderInfoText = string.Empty;
                return;
            }

            // The EIRP and received-signal results are always included. Null entries are tolerated
            // by the filters that follow.
            List<ResultObjectViewModel> listResults = new List<ResultObjectViewModel>();
            listResults.AddRange(new List<ResultObjectViewModel> { ResultEirpParticipant1, ResultEirpParticipant2, ResultRecievedSignalParticipant1, ResultRecievedSignalParticipant2 });
            if (!WlanDistanceConfigurationHelper.HasProfiNet(Core.Model))
            {
                // Reserve results are added only here, matching
                // CalculateAndCreateTransmissionReserveViewModel, which builds them only when there
                // is no PROFINET.
                listResults.AddRange(new List<ResultObjectViewModel> { ResultTransmitPowerReserveParticipant1, ResultTransmitPowerReserveParticipant2 });
            }

            // Precedence is Error over Warning over Ok. A single Error among the results makes the
            // overall status Error, whatever the others are.
            if (listResults.Any(tempResult => tempResult != null && tempResult.ErrorStatus == ErrorStatus.Error))
            {
                ResultOverAllStatus = ErrorStatus.Error;
            }
            else if (listResults.Any(tempResult => tempResult != null && tempResult.ErrorStatus == ErrorStatus.Warning))
            {
                ResultOverAllStatus = ErrorStatus.Warning;
            }
            else
            {
                ResultOverAllStatus = ErrorStatus.Ok;
            }

            // Distinct runs after the separator is appended, so equal status texts appear once.
            // For example, texts A, A, B give "A,     B,     ", which the trailing-separator trim
            // below turns into "A,     B".
            IEnumerable<string> errors = listResults.Where(tempResult => tempResult != null).Select(tempErrorResult => tempErrorResult.StatusText + ",     ").Distinct();
            HeaderInfoText = string.Join(string.Empty, errors);
            // Removes only the separator after the last entry. An empty list yields an empty
            // string and is left unchanged.
            if (HeaderInfoText.EndsWith(",     "))
            {
                HeaderInfoText = HeaderInfoText.Remove(HeaderInfoText.Length - ",     ".Length, ",     ".Length);
            }

            // The device property becomes true only for an overall Ok status. Both Warning and
            // Error write false.
            if (ResultOverAllStatus == ErrorStatus.Ok)
            {
                Core.GetCurrentDevice().SetProperty("WlanConfigurationComplete", true, true);
                return;
            }

            Core.GetCurrentDevice().SetProperty("WlanConfigurationComplete", false, true);
        }

        /// <summary>
        /// Participant 1 results use the EIRP of DevicePage1, and participant 2 results use the
        /// EIRP of DevicePage2. The same eirp and recievedSignal variables are reused, so each
        /// recomputation must precede its use.
        /// </summary>
        private void SetResultValues()
        {
            // Reset first, so an early return leaves the page marked as not completed.
            ConfigurationCompleted = false;
            if (!IsConfigurationComplete())
            {
                return;
            }

            UserSelectionConfiguratorOptionalString deviceMlfbOption1 = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, "DevicePage1");
            UserSelectionConfiguratorOptionalString deviceMlfbOption2 = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, "DevicePage2");
            var hasProfiNet = WlanDistanceConfigurationHelper.HasProfiNet(Core.Model);
            UserSelectionConfiguratorOptionalDouble freeSpaceLoss = WlanDistanceStructureHelper.GetFreeSpaceLossOption(Core.Model);
            // Both unit symbols are localized through the text component. dBm is used for EIRP and
            // received signal, and dB for the reserve.
            string unitdBm = Core.TextAppComponent.GetText(Shared.Units.Unit.DecibelMilliWatt.Symbol);
            string unitDb = Core.TextAppComponent.GetText(Shared.Units.Unit.Decibel.Symbol);

            // The EIRP computed here feeds both the participant 1 EIRP result and the
            // received-signal calculation on the next line.
            double eirp = WlanDistanceConfigurationHelper.CalculateEirp(Core.Model, _wlanDistanceConfiguratorMetaInfos.ProductService, _cableHelper, "DevicePage1");
            ResultEirpParticipant1 = CreateEirpViewModel(eirp, "DevicePage1", unitdBm);

            // The page names and the EIRP are passed together with the shared free space loss
            // value. The resulting signal is checked against the MLFB of DevicePage1.
            double recievedSignal = WlanDistanceConfigurationHelper.CalcRecievedSignal(Core.Model, _wlanDistanceConfiguratorMetaInfos, "DevicePage2", "DevicePage1", eirp, freeSpaceLoss.Value);
            ResultRecievedSignalParticipant1 = CreateRecievedSignalViewModel(recievedSignal, hasProfiNet, unitdBm, deviceMlfbOption1.Value);
            ResultTransmitPowerReserveParticipant1 = CalculateAndCreateTransmissionReserveViewModel(deviceMlfbOption1, deviceMlfbOption2, hasProfiNet, unitDb, recievedSignal);

            // Same sequence for the other direction. The page names are swapped, the reserve's
            // sender and receiver options are swapped, and the DevicePage2 MLFB is used.
            eirp = WlanDistanceConfigurationHelper.CalculateEirp(Core.Model, _wlanDistanceConfiguratorMetaInfos.ProductService, _cableHelper, "DevicePage2");
            ResultEirpParticipant2 = CreateEirpViewModel(eirp, "DevicePage2", unitdBm);
            recievedSignal = WlanDistanceConfigurationHelper.CalcRecievedSignal(Core.Model, _wlanDistanceConfiguratorMetaInfos, "DevicePage1", "DevicePage2", eirp, freeSpaceLoss.Value);
            ResultRecievedSignalParticipant2 = CreateRecievedSignalViewModel(recievedSignal, hasProfiNet, unitdBm, deviceMlfbOption2.Value);
            ResultTransmitPowerReserveParticipant2 = CalculateAndCreateTransmissionReserveViewModel(deviceMlfbOption2, deviceMlfbOption1, hasProfiNet, unitDb, recievedSignal);

            ConfigurationCompleted = true;
        }

        /// <summary>
        /// Returns null when PROFINET is present. SetHeaderInfoText then skips the reserve results,
        /// and ShowReserve hides them.
        /// </summary>
        private ResultObjectViewModel CalculateAndCreateTransmissionReserveViewModel(UserSelectionConfiguratorOptionalString senderOption,
            UserSelectionConfiguratorOptionalString receiverOption,
            bool hasProfinet,
            string unitDb,
            double recievedSignal)
        {
            ResultObjectViewModel myResult = null;
            // The reserve uses the sender option's Id but the receiver option's Value, together
            // with the received signal for this direction.
            if (!hasProfinet)
            {
                double transmitPowerReserve = WlanDistanceConfigurationHelper.CalculateTransmissionReserve(
                    _wlanDistanceConfiguratorMetaInfos.ProductService,
                    Core.Model,
                    senderOption.Id,
                    recievedSignal,
                    receiverOption.Value);
                
                myResult =  CreateTransmissionReserveViewModel(transmitPowerReserve, unitDb);
            }

            return myResult;
        }

        /// <summary>
        /// Short-circuits, so the antenna checks run only when HasConfigurationErrors reports none.
        /// </summary>
        private bool IsConfigurationComplete()
        {
            return !HasConfigurationErrors() &&
                   IsAntennaConfiguredCorrectly("DevicePage1") &&
                   IsAntennaConfiguredCorrectly("DevicePage2");
        }

        /// <summary>
        /// All six lookups run before the OR below is evaluated, so every helper is called each
        /// time, even when the first one already fails.
        /// </summary>
        private bool HasConfigurationErrors()
        {
            bool settingsCompleted = WlanDistanceStructureHelper.AreSettingsCompleted(Core.Model);
            ErrorStatus errorStatePage1 = WlanDistanceStructureHelper.GetParticipantCompleted(_wlanDistanceConfiguratorMetaInfos.ProductService, Core.Model, "DevicePage1");
            bool antennaInformationPageCompletedPage1 = WlanDistanceStructureHelper.GetAntennaCompleted(Core.Model, _wlanDistanceConfiguratorMetaInfos.ProductService, "AntennaPage1");
            bool stretchInformationPageCompleted = WlanDistanceStructureHelper.GetStretchCompleted(Core.Model);
            bool antennaInformationPageCompletedPage2 = WlanDistanceStructureHelper.GetAntennaCompleted(Core.Model, _wlanDistanceConfiguratorMetaInfos.ProductService, "AntennaPage2");
            ErrorStatus errorStatePage2 = WlanDistanceStructureHelper.GetParticipantCompleted(_wlanDistanceConfiguratorMetaInfos.ProductService, Core.Model, "DevicePage2");
            
            // A participant status of Warning does not count as an error; only Error blocks the
            // results.
            return !settingsCompleted ||
                   errorStatePage1 == ErrorStatus.Error ||
                   !antennaInformationPageCompletedPage1 ||
                   !stretchInformationPageCompleted ||
                   !antennaInformationPageCompletedPage2 ||
                   errorStatePage2 == ErrorStatus.Error;
        }

        /// <summary>
        /// A participant whose device MLFB has a value and counts as having an internal antenna is
        /// accepted without looking at its antenna page.
        /// </summary>
        private bool IsAntennaConfiguredCorrectly(string participanteOptionName)
        {
            UserSelectionConfiguratorOptionalString participantMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(Core.Model, participanteOptionName);
            string antennaPageName = WlanDistanceConfigurationHelper.GetAntennaPageName(participanteOptionName);

            // Without a device MLFB value, the antenna check below applies.
            if (participantMlfbOption.HasValue && WlanDistanceConfigurationHelper.IsAntennaInternal(_wlanDistanceConfiguratorMetaInfos.ProductService, participantMlfbOption.Value))
            {
                return true;
            }

            UserSelectionConfiguratorOptionalString antennaMlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(Core.Model, antennaPageName);
            // An antenna option with no value or an empty string fails the check.
            if (!antennaMlfbOption.HasValue || string.IsNullOrEmpty(antennaMlfbOption.Value))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Device notifications are switched off only around the header update, where
        /// WlanConfigurationComplete is written. They are set back to true afterwards whatever
        /// their earlier value was, and an exception in SetHeaderInfoText would leave them off.
        /// </summary>
        private void SetResults()
        {
            SetResultValues();
            Core.GetCurrentDevice().NotificationEnabled = false;
            SetHeaderInfoText();
            Core.GetCurrentDevice().NotificationEnabled = true;
        }

        /// <summary>
        /// Looks up the locale component through the service locator on every call, so the current
        /// culture at format time controls the decimal separator.
        /// </summary>
        private string CreateStringWith2DecimalPlaces(double value, string unit, bool setBrakets = false)
        {
            ILocaleAppComponent localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            // The value is rounded to two places before formatting. For example, 17.456 with unit
            // dBm gives "17.46 dBm", and with setBrakets it gives "(17.46 dBm)". None of the calls
            // shown pass setBrakets.
            return string.Format(setBrakets ? BaseFormatStringWithBrakets : BaseFormatString, Math.Round(value, 2).ToString(localeAppComponent.CurrentCulture), unit);
        }
        #endregion
    }
}
