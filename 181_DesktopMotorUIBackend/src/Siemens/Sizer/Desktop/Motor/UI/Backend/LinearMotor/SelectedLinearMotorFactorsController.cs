/*
 * Handles a user change of the base-load speed factor for a selected linear motor and recomputes
 * the matching force factor. Motor, Axis, GetWorkLoadService, IsMotorSelected and
 * OverloadChangeableSelector come from the base class. The override reads the motor's current
 * factors and stops unless a motor is selected and the speed factor has changed. It then builds
 * the service input and calls the force-factor service synchronously. The result is clamped to the
 * range 0 to 50 and written back as new load factors, with the overload pair either kept or copied
 * from the base pair.
 */
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class SelectedLinearMotorFactorsController :
        AbstractSelectedMotorFactorsController<IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult>>,
        ISelectedLinearMotorFactorsController
    {
        /// <summary>
        /// Both factories are used only to build the service input in
        /// SetBaseloadSpeedAndAdjustTorqueFactor.
        /// </summary>
        private readonly IConverterDataProviderFactory _converterDataProviderFactory;
        private readonly IConfigurationResultsProviderFactory _configurationResultsProviderFactory;

        public SelectedLinearMotorFactorsController(IAxis axis,
                                                    IChangeObserver changeObserver,
                                                    IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult> getForceFactorService,
                                                    IConverterDataProviderFactory converterDataProviderFactory,
                                                    IConfigurationResultsProviderFactory configurationResultsProviderFactory)
        : base(axis, changeObserver,getForceFactorService)
        {
            _converterDataProviderFactory = converterDataProviderFactory;
            _configurationResultsProviderFactory = configurationResultsProviderFactory;
        }

        public override void SetBaseloadSpeedAndAdjustTorqueFactor(SZDouble factor)
        {
            var currentFactors = Motor.GetLoadFactorsForSimpleSelection();
            
            // When the new factor equals the current base-load speed, nothing happens: the service
            // is not called and the motor's factors are not rewritten.
            if (IsMotorSelected() && !Compare.Double.IsEqual(factor, currentFactors.BaseloadWorkSpeed))
            {
                // The result is seeded with the current base-load value, so if the service call
                // throws, the existing force factor is kept.
                var getForceFactorResult =
                    new GetForceFactorForSimpleSelectionLinearResult(currentFactors.BaseloadWorkLoad.Value);
                
                var input = GetForceFactorForSimpleSelectionLinearInputFactory.GetInputData(factor.Value,
                    Motor.GetSelectedLinearBaseTypeDataId(), _converterDataProviderFactory,
                    _configurationResultsProviderFactory, Axis);

                try
                {
                    // Any exception from RequestSync is caught with no handling, leaving the
                    // seeded result in place.
                    getForceFactorResult = GetWorkLoadService.RequestSync(input);
                }
                catch
                {
                }

                // The two checks clamp the force factor to the range 0 to 50. For example, a
                // service result of -3 becomes 0, 72 becomes 50, and 12.5 stays 12.5.
                if (getForceFactorResult.BaseLoadForceFactor < 0)
                {
                    getForceFactorResult = new GetForceFactorForSimpleSelectionLinearResult( 0);
                }

                if (getForceFactorResult.BaseLoadForceFactor > 50)
                {
                    getForceFactorResult = new GetForceFactorForSimpleSelectionLinearResult( 50);
                }

                // By default only the base pair changes, and the overload speed and load keep
                // their current values.
                var factors = new LoadFactorsForSimpleSelection(factor,
                    new SZDouble(getForceFactorResult.BaseLoadForceFactor),
                    currentFactors.OverloadWorkSpeed, currentFactors.OverloadWorkLoad);

                // When the overload is not separately changeable, the overload pair mirrors the
                // base pair. For example, factor 1.2 with a clamped force of 30 gives (1.2, 30,
                // 1.2, 30).
                if (!OverloadChangeableSelector)
                {
                    factors = new LoadFactorsForSimpleSelection(factor,
                        new SZDouble(getForceFactorResult.BaseLoadForceFactor),
                        factor,
                        new SZDouble(getForceFactorResult.BaseLoadForceFactor));
                }
                
                // All four values are written back in one call.
                Motor.SetLoadFactorsForSimpleSelection(factors);
            }
        }
    }
}
