/*
 * Derives the summarized state of an axis's motor module. Initialize subscribes to the module's
 * device events when a module is present and computes the state at once. The converter state is Ok
 * only when the module's validation result is a ValidateMotorModuleResult whose configuration
 * engine state is Valid.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.Common.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    public class MotorModuleSumStateController : BaseSumStateController
    {
        public MotorModuleSumStateController(IChangeObserver changeObserver, IReadOnlyAxis axis)
            : base(changeObserver, axis)
        {
        }

        public override void Initialize()
        {
            var motorModule = Axis.GetMotorModule();
            if (motorModule != null)
            {
                RegisterForDeviceEvents(motorModule);
            }
            
            UpdateCompleteSumStateInformation();
        }

        protected override void UpdateCompleteSumStateInformation()
        {
            // Error is the starting value, so a missing axis, a missing module or a validation
            // result of another type all count as an error.
            ValidationResult converterState = ValidationResult.Error;
            
            if (Axis?.GetMotorModule()?.GetValidationResult() is ValidateMotorModuleResult validationResult)
            {
                converterState = validationResult.ConfigurationEngineResult.State == Siemens.Sizer.ConfigurationEngineInterface.ResultState.Valid ? 
                    ValidationResult.Ok : 
                    ValidationResult.Error;
            }

            // The dimensioning status is a fresh default instance on every update.
            var fcDimStatus = new FreqConvDimensioningStatus(); // No specific info needed at the moment.
            SumStateInformation = new SumStateInformations(converterState, fcDimStatus);
        }
    }
}
