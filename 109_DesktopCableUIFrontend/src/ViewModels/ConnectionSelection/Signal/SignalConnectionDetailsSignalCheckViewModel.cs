/*
 * Builds the signal-check panel for one signal connection. It asks the controller for the
 * connection types and the check results, turns them into translated labels, a result image and a
 * list of error texts, and publishes them as a new ConnectionCheckDetailsViewModel. RefreshContent
 * is the public entry point: it runs UpdateViewModel between setting RefreshContentIsRunning to
 * true and back to false. Each run replaces the whole details object rather than editing the
 * previous one. The two private helpers only map an enum pair or a set of safety-encoder results
 * to display text or a text ID.
 */
using System.Collections.Generic;
using Desktop.Cable.Infrastructure.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.WpfDesignerHelper;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using static Shared.Cable.DomainModel.CableConnectionType;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal
{
    public sealed class SignalConnectionDetailsSignalCheckViewModel : BindableBase, IDialogUpdateViewModel
    {
        /// <summary>
        /// Backing field for ConnectionCheckDetailsViewModel; the runtime constructor leaves it
        /// null until the first RefreshContent.
        /// </summary>
        private ConnectionCheckDetailsViewModel _connectionCheckDetailsViewModel;
        
        public SignalConnectionDetailsSignalCheckViewModel(ISignalConnectionDetailsSignalCheckController controller, ISizerGlobalization globalization)
        {
            // Both dependencies are rejected here when null, so the update methods use them
            // without further checks.
            Precondition.IsNotNull(controller, nameof(controller));
            Precondition.IsNotNull(globalization, nameof(globalization));

            Controller = controller;
            Globalization = globalization;
        }
        
        private ISignalConnectionDetailsSignalCheckController Controller { get; }
        
        private ISizerGlobalization Globalization { get; }

        private void UpdateViewModel()
        {
            // One label per connection-type pair, kept in the order the controller returns them;
            // an empty sequence gives an empty list.
            var numberConnectedSignalsList = new List<NumericOutputValueWithName>();
                        
            foreach (var connectionTypePair in Controller.GetConnectionTypes())
            {
                var text4CableConnection = GetText4CableConnection(connectionTypePair.Item1, connectionTypePair.Item2);
                var numberConnectedSignals = new NumericOutputValueWithName(text4CableConnection, false);
                numberConnectedSignalsList.Add(numberConnectedSignals);
            }

            var data = Controller.GetSignalCheckDetailsData();
            
            var resultsAllConnections = data.Result4OverallConnections;
            
            var result = data.Result4CurrentConnection;

            // The image is chosen from a single ValidationResult that SumStateCalculator derives
            // from the current connection's result together with the overall sum state.
            var dimensioningResult4OverallConnections = SumStateCalculator.GetSumState(new[] { result, resultsAllConnections.GetSumState() });
                        
            var result4OverallNumberConnections = new ImageWithNumericOutputAndText(
                ImageProvider.GetDimensioningImageId4Result(dimensioningResult4OverallConnections),
                new NumericOutputValueWithName("ID_ConnectedSignals", true));

            // Each failed check below appends its own entry, in this fixed order, so several
            // messages can be shown at once. TooManyUnusedSmc40 is a plain bool with an info text
            // ID, yet it goes into the same list.
            var errorList = new List<NumericOutputValueWithName>();

            if (result == ValidationResult.Error)
            {
                var error = new NumericOutputValueWithName("ID_CableError_EncoderInterfaceNotSupported", true);
                errorList.Add(error);
            }
            
            if (resultsAllConnections.OkMaxEncoderCount == ValidationResult.Error)
            {
                var error = new NumericOutputValueWithName("ID_CableError_MaxEncoderCount", true);
                errorList.Add(error);
            }

            if (resultsAllConnections.OkMaxEncoderCountPerAxis == ValidationResult.Error)
            {
                var error = new NumericOutputValueWithName("ID_CableError_MaxEncoderCountPerAxis", true);
                errorList.Add(error);
            }

            if (resultsAllConnections.OkMaxEncoderCountOnDqPort == ValidationResult.Error)
            {
                // This message has a placeholder, so it is translated first and then formatted
                // with NumberDqPortsSupported; unlike the other entries, it holds finished text
                // rather than a text ID.
                var error = new NumericOutputValueWithName(string.Format(Globalization.GetTranslatedText("ID_CableError_MaxDqCount", true), resultsAllConnections.NumberDqPortsSupported), true);
                errorList.Add(error);
            }

            if (resultsAllConnections.OkDqSupported == ValidationResult.Error)
            {
                var error = new NumericOutputValueWithName("ID_CableError_DqNotSupported", true);
                errorList.Add(error);
            }
            
            if (resultsAllConnections.OkAnalogSignalInterfaceUsageOfCu == ValidationResult.Error)
            {
                var error = new NumericOutputValueWithName("ID_CableError_MultipleUsageOfInterface", true);
                errorList.Add(error);
            }

            if (resultsAllConnections.OkSmc40Slot2Usage == ValidationResult.Error)
            {
                var tooManyUnusedSmc40 = new NumericOutputValueWithName("ID_CableError_UsageSmc40Slots", true);
                errorList.Add(tooManyUnusedSmc40);
            }
            
            if (resultsAllConnections.TooManyUnusedSmc40)
            {
                var tooManyUnusedSmc40 = new NumericOutputValueWithName("ID_CableInfo_TooManySmc40", true);
                errorList.Add(tooManyUnusedSmc40);
            }

            // At most one DMS safety message is added even when several sub-checks fail;
            // GetText4DmsSafeEncoderError decides which one.
            if (resultsAllConnections.DmsSafetyEncoderValidationResults.SumState == ValidationResult.Error)
            {
                var dmsSafetyEncoderErrorTextId = GetText4DmsSafeEncoderError(resultsAllConnections.DmsSafetyEncoderValidationResults);
                var dmsSafetyEncoderError = new NumericOutputValueWithName(dmsSafetyEncoderErrorTextId, true);
                errorList.Add(dmsSafetyEncoderError);
            }

            // Assigning a new instance through the property raises the change notification, so
            // bound views receive every result from this run at once.
            ConnectionCheckDetailsViewModel = 
                new ConnectionCheckDetailsViewModel(
                    false,
                    false,
                    "ID_ErrorOccurred",
                    NumericOutputValueWithName.CreateInstanceForCableLength(string.Empty, null, false),
                    result4OverallNumberConnections,
                    numberConnectedSignalsList,
                    errorList);
        }

        /// <summary>
        /// Picks a label for the cable side and joins it with the signal type's text as "cable
        /// label - signal label". DirectMeasurementSystem1, DirectMeasurementSystem2 and
        /// Temperature have their own IDs; every other type falls back to the motor encoder ID. For
        /// example, Temperature with a given signal type yields the translated ID_MotorProtection,
        /// then " - ", then the translated text of that signal type.
        /// </summary>
        private string GetText4CableConnection(CableConnectionType cableConnType, SignalConnectionType signalConnType)
        {
            string motorText;

            switch (cableConnType)
            {
                case CableConnectionType.DirectMeasurementSystem1:
                    motorText = "ID_DirectMachineEncoder1";
                    break;
                    
                case CableConnectionType.DirectMeasurementSystem2:
                    motorText = "ID_DirectMachineEncoder2";
                    break;
                
                case CableConnectionType.Temperature:
                    motorText = "ID_MotorProtection";
                    break;
                
                default:
                    motorText = "ID_MotorEncoder";
                    break;
            }
            
            return $"{Globalization.GetTranslatedText(motorText, true)} - {Globalization.GetTranslatedText(signalConnType.GetTextId(), true)}";
        }

        /// <summary>
        /// Returns the text ID of the first failing check in the order single-encoder checks, then
        /// dual-encoder checks, so later failures are not reported. If none of the five checks is
        /// Error, it returns an empty string.
        /// </summary>
        private string GetText4DmsSafeEncoderError(DmsSafetyEncoderValidationResults safetyEncoderResults)
        {
            if (safetyEncoderResults.OkSingleEncoderSafetyAnyEncoders == ValidationResult.Error)
            {
                return "Sizer_ID_CableError_SingleEncoderSafetyAnyEncoders";
            }
            
            if (safetyEncoderResults.OkSingleEncoderSafetySafeDmsRequired == ValidationResult.Error)
            {
                return "Sizer_ID_CableError_SingleEncoderSafetySafeDmsRequired";
            }
            
            if (safetyEncoderResults.OkDualEncoderSafetyEnoughEncoders == ValidationResult.Error)
            {
                return "Sizer_ID_CableError_DualEncoderSafetyEnoughEncoders";
            }
            
            if (safetyEncoderResults.OkDualEncoderSafetyOneSafeDmsRequired == ValidationResult.Error)
            {
                return "Sizer_ID_CableError_DualEncoderSafetyOneSafeDmsRequired";
            }
            
            if (safetyEncoderResults.OkDualEncoderSafetyTwoSafeDmsRequired == ValidationResult.Error)
            {
                return "Sizer_ID_CableError_DualEncoderSafetyTwoSafeDmsRequired";
            }

            return string.Empty;
        }

        public ConnectionCheckDetailsViewModel ConnectionCheckDetailsViewModel
        {
            get => _connectionCheckDetailsViewModel;

            set
            { 
                SetProperty(ref _connectionCheckDetailsViewModel, value);
            }
        }

        public bool RefreshContentIsRunning { get; set; }

        /// <summary>
        /// RefreshContentIsRunning is true only while UpdateViewModel runs, so other code can tell
        /// a refresh from a user-driven change.
        /// </summary>
        public void RefreshContent()
        {
            RefreshContentIsRunning = true;
            UpdateViewModel();
            RefreshContentIsRunning = false;
        }

        /// <summary>
        /// Because the attribute is marked as an error, any compiled call to this constructor fails
        /// to build, so it can only be reached through reflection. It fills the panel with fixed
        /// sample values.
        /// </summary>
        [System.Obsolete("use only for design mode", true)]
        public SignalConnectionDetailsSignalCheckViewModel()
        {
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(SignalConnectionDetailsSignalCheckViewModel));

            var numberConnectedSignals1 = new NumericOutputValueWithName("item from designer mode", 123, UnitGroupId.Length, UnitId.LengthMm, true);

            ConnectionCheckDetailsViewModel = new ConnectionCheckDetailsViewModel(
                true,
                true,
                "error text from designer mode",
                NumericOutputValueWithName.CreateInstanceForCableLength(string.Empty, null, false),
                new ImageWithNumericOutputAndText(string.Empty, new NumericOutputValueWithName(string.Empty, false)),
                new List<NumericOutputValueWithName>(), 
                new List<NumericOutputValueWithName>());
        }
    }
}
