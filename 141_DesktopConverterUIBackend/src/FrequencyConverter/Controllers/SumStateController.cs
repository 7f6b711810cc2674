/*
 * Computes the summary state shown for an axis's frequency converter. Initialize registers for the
 * axis-level converter notification and, when the axis holds a converter, for that converter's
 * device events and dimensioning-state notification, then computes once.
 * UpdateCompleteSumStateInformation combines the converter validation state, the motor/converter
 * combination validation and the converter validation result. From these it builds three flags, a
 * validation result and a dimensioning status, and it always replaces SumStateInformation, using
 * defaults when there is no axis or converter.
 */
using System.Collections.Generic;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Converter.UI.Backend.Common.Models;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers
{
    public class SumStateController : BaseSumStateController
    {
        /// <summary>
        /// Axis-level notifications, registered under the axis id in Initialize.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            (int)AxisNotifications.FreqConv
        };

        /// <summary>
        /// Converter-level notifications, registered only when the axis has an IFrequencyConverter.
        /// </summary>
        private readonly HashSet<int> _converterNotifications = new()
        {
            (int)ConverterNotifications.DimensioningState
        };

        public SumStateController(IChangeObserver changeObserver, IReadOnlyAxis axis) :
            base(changeObserver, axis)
        {
        }

        /// <summary>
        /// Flags start false, the result starts Unknown and the dimensioning status starts at its
        /// default; these values are published when the axis or its device is missing. At most one
        /// of the three flags ends up true, because each branch below sets only one, and
        /// notConfigured from dimensioning data is evaluated only after errorOccurred stayed false.
        /// </summary>
        protected override void UpdateCompleteSumStateInformation()
        {
            var notConfigured = false;
            var notAllPossibilitiesEvaluated = false;
            var errorOccurred = false;
            var validationResult = ValidationResult.Unknown;
            var dimensioningResult = new FreqConvDimensioningStatus();

            // Proceeds only when there is an axis and its Device is a read-only frequency
            // converter; the pattern binds frequencyConverter for the block.
            if (!(Axis is not { } || Device is not IReadOnlyFrequencyConverter frequencyConverter))
            {
                var motorFreqConvCombinationValidationState = Axis.GetMotorFreqConvCombinationValidationState();
                var freqConvValidationState = ValidationState.Valid;
                var configurationEngineStatus = ResultState.NOTOK;

                if (Device is not null)
                {
                    freqConvValidationState = frequencyConverter.GetValidationState();
                    configurationEngineStatus = frequencyConverter.GetConfigurationEngineStatus();
                }

                if (freqConvValidationState == ValidationState.Valid && motorFreqConvCombinationValidationState == ValidationState.Valid)
                {
                    var motorFreqConvCombinationValidationResult = Axis.GetMotorFreqConvCombinationValidationResult();
                    var configurationEngineResultState = configurationEngineStatus.MapConfigurationResultState();

                    var validationResults = frequencyConverter.GetValidationResult() as ValidateFreqConvResult;

                    // Ok only when the result is a ValidateFreqConvResult whose configuration
                    // engine state is Ok; a null result or one of another type gives Error, not
                    // Unknown.
                    validationResult = validationResults?.ConfigurationEngineResult.State == ResultState.Ok ? ValidationResult.Ok : ValidationResult.Error;

                    if (validationResults?.DimensioningState != null)
                    {
                        // The constraint status is rebuilt from the mode constraint plus the
                        // motor/converter combination result, so a combination problem shows up
                        // under constraints; every other field is copied unchanged.
                        dimensioningResult =
                            new FreqConvDimensioningStatus(validationResults.DimensioningState.Environment, validationResults.DimensioningState.Mains,
                                new FreqConvDimensioningStatusConstraints(validationResults.DimensioningState.Constraints.Ok_Mode, motorFreqConvCombinationValidationResult),
                                validationResults.DimensioningState.Load, validationResults.DimensioningState.PulseFrequency, validationResults.DimensioningState.PortfolioSettings,
                                validationResults.DimensioningState.BrakingResistor, validationResults.DimensioningState.Ok_ProductAvailableInDatabase,
                                validationResults.DimensioningState.EnergyDissipation, validationResults.DimensioningState.DeratingFactorStatus,
                                validationResults.DimensioningState.DimensioningStatusVpm, validationResults.DimensioningState.Ok_ReluctanceSupport,
                                validationResults.DimensioningState.Ok_Installation);

                        // Environment, mains or installation errors, and then portfolio settings
                        // errors, count as errorOccurred.
                        errorOccurred = dimensioningResult.Ok_Environment == ValidationResult.Error || dimensioningResult.Ok_Mains == ValidationResult.Error ||
                                        dimensioningResult.Ok_Installation == ValidationResult.Error;

                        if (!errorOccurred)
                        {
                            errorOccurred = dimensioningResult.Ok_PortfolioSettings == ValidationResult.Error;
                        }

                        if (!errorOccurred)
                        {
                            // Constraint errors, load errors or load warnings, or a product
                            // missing from the database mark the converter as not configured.
                            // Example: a load Warning with everything else fine gives
                            // notConfigured true and errorOccurred false.
                            notConfigured = dimensioningResult.Ok_Constraints == ValidationResult.Error || dimensioningResult.Ok_Load == ValidationResult.Error ||
                                            dimensioningResult.Ok_Load == ValidationResult.Warning || dimensioningResult.Ok_ProductAvailableInDatabase == ValidationResult.Error;
                        }
                    }
                }
                else if (freqConvValidationState == ValidationState.NotValid || motorFreqConvCombinationValidationState == ValidationState.NotValid)
                {
                    // Example: converter Valid and combination NotValid sets only this flag, and
                    // validationResult stays Unknown.
                    notAllPossibilitiesEvaluated = true;
                }
                else
                {
                    // Reached when neither validation is NotValid but at least one is not Valid,
                    // and that is treated as not configured.
                    notConfigured = true;
                }
            }

            SumStateInformation = new SumStateInformations(notAllPossibilitiesEvaluated, notConfigured, errorOccurred, validationResult, dimensioningResult);
        }

        /// <summary>
        /// Axis is dereferenced directly here, so unlike the update method this needs a non-null
        /// axis. The final call publishes a state at once instead of waiting for the first
        /// notification.
        /// </summary>
        public override void Initialize()
        {
            ChangeObserver.Register(this, Axis.Id, _axisNotifications);

            if (Axis.GetFrequencyConverter() is IFrequencyConverter frequencyConverter)
            {
                RegisterForDeviceEvents(frequencyConverter);
                ChangeObserver.Register(this, frequencyConverter.Id, _converterNotifications);
            }

            UpdateCompleteSumStateInformation();
        }
    }
}
