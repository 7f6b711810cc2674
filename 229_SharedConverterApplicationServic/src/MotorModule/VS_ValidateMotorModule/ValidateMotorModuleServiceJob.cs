/*
 * Validates a motor module selection. It checks the input, looks up product data for the order
 * number and control unit generation, and, when a config input can be built, asks the configurator
 * for a status and extracts converter configuration consequences from it. It then computes
 * calculated motor data and frequencies, gets dimensioning data and the reactor warning from the
 * calculation helper, and maps them into ValidateMotorModuleResult. Incomplete input yields a
 * default result with Ok, and missing product data yields a default result with Error.
 * Cancellation is checked after the configurator call and is also passed into the calculations.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.CommonCalculations;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using System;
using System.Threading;

namespace Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule
{
    /// <summary>
    /// Service job for <see cref="VS_ValidateMotorModule"/> service
    /// </summary>
    public class ValidateMotorModuleServiceJob : ServiceJobExBase<ValidateMotorModuleInput, ValidateMotorModuleResult>
    {
        /// <summary>
        /// Supplies both the dimensioning data and the motor reactor warning.
        /// </summary>
        private readonly IMotorModuleCalculationHelper _calculationHelper;
        /// <summary>
        /// Used only when a config input exists; a null configurator leaves the configuration
        /// status null.
        /// </summary>
        private readonly IConfigurator _configurator;
        /// <summary>
        /// Creates a new instance of <see cref="ValidateMotorModuleServiceJob"/>
        /// </summary>
        /// <param name="serviceInfrastructure">The <see cref="IServiceInfrastructure"/> needed for the service infrastucture.</param>
        /// <param name="calculationHelper">used for getting dimensioningData</param>
        /// <param name="configurator">used for getting the configuration status, for checking Reactor/Filter</param>
        public ValidateMotorModuleServiceJob(IServiceInfrastructure serviceInfrastructure, IMotorModuleCalculationHelper calculationHelper,  IConfigurator configurator) : base(serviceInfrastructure)
        {
            // Stored without null checks.
            _calculationHelper = calculationHelper;
            _configurator = configurator;
        }
        /// <summary>
        /// Executes the job by doing the work.
        /// </summary>
        /// <param name="input">The <see cref="ValidateMotorModuleInput"/> with the input data.</param>
        /// <param name="progress">The <see cref="CancelableProgress{TProgressType}"/> to which the job should report the progress.</param>
        /// <param name="cancelToken">The <see cref="CancellationToken"/> that can be used to cancel a long-lasting task.</param>
        /// <returns>The result of the job.</returns>
        public override ValidateMotorModuleResult Execute(ValidateMotorModuleInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Rejects input before any member below is dereferenced.
            if (!CheckInputParameters(input))
            {
                // Incomplete input produces the default result with Ok in the product-availability
                // slot, not an error.
                return CreateResult();
            }
            // Must be assigned before the call because the null-conditional chain may skip
            // TryGetProductData, and then the out argument is never written.
            MotorModuleProductData productData = null;
            MotorModuleCalculationsInput calculationsInput = input.MotorModuleCalculationsInput;

            // A null MotorModuleData makes the chain null, and the ?? false fallback treats it as
            // product data not found; the control unit generation is read from the same
            // MotorModuleData.
            if (!(calculationsInput.MotorModuleData?.TryGetProductData(
                    calculationsInput.OrderNumber,
                    calculationsInput.MotorModuleData.GetControlUnitGeneration(),
                    out productData) ?? false))
            {
                // Missing product data is reported by putting Error in the
                // product-available-in-database argument of the default status.
                return CreateResult(ValidationResult.Error);
            }

            // Both stay null when no config input can be built; later steps then receive null
            // consequences, and CreateFrom receives a null status.
            IConfigurationStatus configurationStatus = null;
            ConverterConfigurationConsequences configurationConsequences = null;
            // A null ConfigInputBuilder skips the whole configurator step.
            ConfigInput configInput = calculationsInput.ConfigInputBuilder?.CreateConfigInput();

            if (configInput != null)
            {
                // Queries the configurator with the order numbers, context and culture from the
                // config input, passing the token through.
                configurationStatus = _configurator?.GetStatus(configInput.OrderNumbers, configInput.ConfigContext,
                    configInput.CultureInfo, cancelToken);
            
                // Checked after the configurator call, which may run long, and before its status
                // is processed.
                cancelToken.ThrowIfCancellationRequested();

                // If the configurator is null, configurationStatus is still null when passed here.
                configurationConsequences = ExtractConverterConfigurationConsequences.ExtractDimensioningData(configurationStatus);
            }

            // The calculated motor data and frequencies from this tuple are inputs to the
            // dimensioning call below.
            var (calculatedMotorData, frequencies) = CommonConverterCalculations.GetCalculatedInputData(productData,  calculationsInput.PortfolioSelectionSettings, calculationsInput.ConverterSettings, calculationsInput.MotorData4ConverterDimensioning,
                calculationsInput.MotorModuleData, cancelToken);

            // Configuration consequences may be null here when no config input was available.
            var motorModuleDimensioningData = _calculationHelper.GetMotorModuleDimensioningData(calculationsInput, productData, configurationConsequences,
                calculationsInput.ApplyExtendedChecks, calculatedMotorData, frequencies);
            // Built from configurationStatus even when that status is null.
            var ceResult = ConfigurationEngineServiceResult.CreateFrom(configurationStatus);

            // The reactor or filter type is read through a null-conditional, so missing
            // consequences pass null; IsGroupDrive comes from the outer input.
            var warningMotorReactorNecessityActive =_calculationHelper.CheckMotorReactorNecessityWarning(configurationConsequences?.OutputReactorOrFilterType, input.IsGroupDrive);

            // Copies the dimensioning results into the flat result; the pulse frequency limits go
            // through ?.Value, so an absent limit becomes null instead of throwing.
            return new ValidateMotorModuleResult(motorModuleDimensioningData.DimensioningStatus, ceResult, motorModuleDimensioningData.DeratingFactors,
                motorModuleDimensioningData.PulseFrequencyData, motorModuleDimensioningData.AdjustedData.AdjustedRatedPower,
                motorModuleDimensioningData.AdjustedData.AdjustedMaxCurrent,
                motorModuleDimensioningData.AdjustedData.MaxRegenerativeCurrent,
                motorModuleDimensioningData.AdjustedData.AdjustedRatedCurrent,
                motorModuleDimensioningData.ConverterCurrentsData.ContinuousCurrent,
                motorModuleDimensioningData.ConverterPulseFrequencyData.PulseFrequencyLimits.MinPulseFrequency?.Value,
                motorModuleDimensioningData.ConverterPulseFrequencyData.PulseFrequencyLimits.MaxPulseFrequency?.Value,
                warningMotorReactorNecessityActive);
        }

        /// <summary>
        /// Returns true only when the input, its calculations input, the order number,
        /// MotorModuleData, ConverterSettings and PortfolioSelectionSettings are all non-null.
        /// </summary>
        private bool CheckInputParameters(ValidateMotorModuleInput input)
        {
            // A null input is handled here, so Execute never dereferences it.
            if (input == null)
            {
                return false;
            }
            // The null-conditional on MotorModuleCalculationsInput makes a missing inner input
            // evaluate to false instead of throwing.
            return input.MotorModuleCalculationsInput?.OrderNumber != null &&
                   (input.MotorModuleCalculationsInput.MotorModuleData != null &&
                    input.MotorModuleCalculationsInput.ConverterSettings != null &&
                    input.MotorModuleCalculationsInput.PortfolioSelectionSettings != null);
        }


        /// <summary>
        /// The default argument is Ok; in this class only the missing product data path passes
        /// Error.
        /// </summary>
        private ValidateMotorModuleResult CreateResult(ValidationResult okProductAvailableInDatabase = ValidationResult.Ok)
        {
            // Builds a status from freshly constructed sub-statuses, with only the
            // product-availability value coming from the caller and the last two arguments left at
            // their defaults.
            var dimensioningStatus = new DimensioningStatus(
              new DimensioningStatusLoad(),
              okProductAvailableInDatabase,
              new DimensioningStatusPulseFrequency(),
              new DimensioningStatusPortfolioSettings(),
              new DimensioningStatusEnvironment(),
              new DimensioningStatusVpm(),
              default,
              default
          );

            // Uses the Empty configuration result, new derating factors and pulse frequency data,
            // null for all seven numbers and false for the reactor warning.
            return new ValidateMotorModuleResult(dimensioningStatus, ConfigurationEngineServiceResult.Empty,
                new DeratingFactors(), new PulseFrequencyData(),  null, null, null, null, null, null, null,  false);
        }

    }

}
