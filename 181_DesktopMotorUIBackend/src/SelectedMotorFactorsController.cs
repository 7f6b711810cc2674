/*
 * When the base-load speed factor of a selected motor changes, asks a torque-factor service for
 * the matching base-load torque factor, limits it to the range 0 to 50, and writes the updated
 * load factors back to the motor. The converter and axis-data factories are only passed on to the
 * input factory, which builds the service input. If the service call throws, the motor's previous
 * base-load torque factor is kept. When overload is not separately changeable, the overload
 * factors are set to the new base-load values.
 */
#region Using directives

using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using IMotor = Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor;

#endregion

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Overrides the SelectedMotorFactors Controller for motor
    /// </summary>
    public class SelectedMotorFactorsController : AbstractSelectedMotorFactorsController<
        Shared.Common.ApplicationServices.Commons.IServiceBase<GetTorqueFactorForSimpleSelectionInput,
            GetTorqueFactorForSimpleSelectionResult>>
    {
        /// <summary>
        /// Lower limit for the service's torque factor; a negative result such as -3 is stored as
        /// 0.
        /// </summary>
        private const double MinBaseLoadTorqueFactor = 0d;
        /// <summary>
        /// Upper limit for the service's torque factor; a result such as 62.5 is stored as 50.
        /// </summary>
        private const double MaxBaseLoadTorqueFactor = 50d;

        private readonly IConverterDataProviderFactory _converterDataProviderFactory;
        private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;

        /// <summary>
        /// Initializes an instance of the SelectedMotorFactors Controller for Motor.
        /// </summary>
        /// <param name="axis">The axis</param>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="getTorqueFactorService">The torque factor service.</param>
        /// <param name="converterDataProviderFactory">Factory for creating ConverterDataProvider</param>
        /// <param name="axisDataForMotorFactory">Factory for creating AxisData for Motor</param>
        public SelectedMotorFactorsController(IAxis axis, IChangeObserver changeObserver,
            Shared.Common.ApplicationServices.Commons.IServiceBase
                <GetTorqueFactorForSimpleSelectionInput,
                    GetTorqueFactorForSimpleSelectionResult> getTorqueFactorService,
            IConverterDataProviderFactory converterDataProviderFactory, IAxisDataForMotorFactory axisDataForMotorFactory)
            : base(axis, changeObserver, getTorqueFactorService)
        {
            _converterDataProviderFactory = converterDataProviderFactory;
            _axisDataForMotorFactory = axisDataForMotorFactory;
        }

        /// <summary>
        /// Sets new BaseLoad Speed Factor.
        /// </summary>
        /// <param name="factor">The new factor.</param>
        public override void SetBaseloadSpeedAndAdjustTorqueFactor(SZDouble factor)
        {
            LoadFactorsForSimpleSelection loadFactorsForSimpleSelection = Motor.GetLoadFactorsForSimpleSelection();

            // Does nothing unless a motor is selected and the new factor differs from the current
            // base-load speed by Compare.Double.IsEqual, so setting the same value again neither
            // calls the service nor writes to the motor.
            if (IsMotorSelected() && !Compare.Double.IsEqual(factor, loadFactorsForSimpleSelection.BaseloadWorkSpeed))
            {
                // Seeded with the motor's current base-load torque factor, so this value survives
                // if the service call below fails.
                GetTorqueFactorForSimpleSelectionResult result = new
                        GetTorqueFactorForSimpleSelectionResult(loadFactorsForSimpleSelection.BaseloadWorkLoad.Value);

                GetTorqueFactorForSimpleSelectionInput input = GetTorqueFactorForSimpleSelectionInputFactory
                                                               .GetInputData(factor.Value,
                    Motor.GetSelectedBaseTypeDataId(), _converterDataProviderFactory, _axisDataForMotorFactory, Axis);
                try
                {
                    // Any exception from the service is swallowed, and result keeps the seeded
                    // torque factor.
                    result = GetWorkLoadService.RequestSync(input);
                }
                // torque computation failure has no consequences for speed changes
                // load factors shall be computed in this case
                catch
                {
                }

                // The lower limit is applied first, then the upper one, so every stored torque
                // factor ends up between 0 and 50.
                if (result.BaseLoadTorqueFactor < MinBaseLoadTorqueFactor)
                {
                    result = new GetTorqueFactorForSimpleSelectionResult(
                        MinBaseLoadTorqueFactor);
                }

                if (result.BaseLoadTorqueFactor > MaxBaseLoadTorqueFactor)
                {
                    result = new GetTorqueFactorForSimpleSelectionResult(
                        MaxBaseLoadTorqueFactor);
                }

                // Replaces only the base-load pair and copies the existing overload speed and
                // torque factors unchanged.
                LoadFactorsForSimpleSelection newLoadFactorsForSimpleSelection =
                    new LoadFactorsForSimpleSelection(factor,
                        new SZDouble(result.BaseLoadTorqueFactor),
                        loadFactorsForSimpleSelection.OverloadWorkSpeed, loadFactorsForSimpleSelection.OverloadWorkLoad);

                // When overload is not changeable on its own, overload mirrors base load: for
                // example, factor 1.2 with torque 0.9 gives overload speed 1.2 and overload torque
                // 0.9.
                if (!OverloadChangeableSelector)
                {
                    newLoadFactorsForSimpleSelection = new LoadFactorsForSimpleSelection(factor,
                        new SZDouble(result.BaseLoadTorqueFactor), factor,
                        new SZDouble(result.BaseLoadTorqueFactor));
                }

                // All four factors are written in a single call, after clamping and the overload
                // decision.
                Motor.SetLoadFactorsForSimpleSelection(newLoadFactorsForSimpleSelection);
            }
        }
    }
}
