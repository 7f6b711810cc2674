/*
 * Produces a ConverterRequirementsModel for the axis from its converter data, the current motor
 * and that motor's validation state, and raises RequirementsChanged for each new model. Initialize
 * subscribes this controller under the axis id for motor creation and removal and for two
 * portfolio ids. It also subscribes for the current motor's own notifications through the base
 * class, then computes a first model. Every Notify lets the base handler react to a motor being
 * created or removed before the model is recomputed, so the new model reflects that handling. The
 * model's constructor flags vary by case, as traced in UpdateRequirementsForConverterInformation.
 */
using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

public class BaseRequirementsController : ControllerWithMotorNotificationBase, IRequirementsController, IChangeNotifiable
{
    /// <summary>
    /// Registered under the axis id in Initialize; Notify recomputes regardless of which id fired.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications = [20107, 20116];
    /// <summary>
    /// Typed narrowly, so the setter narrows with a cast.
    /// </summary>
    private ConverterRequirementsModel? _requirementsForFreqConvInformation;
    /// <summary>
    /// Nullable although the constructor takes both factories; the update method checks them for
    /// null before use.
    /// </summary>
    private readonly IMotorData4ConverterDimensioningFactory? _motorData4ConverterDimensioningFactory;
    private readonly IConverterDataFactory? _converterDataFactory;
    public event EventHandler? RequirementsChanged;

    /// <summary>
    /// Builds a new set on each access.
    /// </summary>
    protected override HashSet<int> MotorNotifications =>
    [
        30008,
        31001
    ];

    public BaseRequirementsController(IChangeObserver changeObserver, IReadOnlyAxis readOnlyAxis,
        IConverterDataFactory converterDataFactory,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory) : base(changeObserver, readOnlyAxis)
    {
        _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
        _converterDataFactory = converterDataFactory;
    }

    public BaseRequirementsModel? RequirementsModel
    {
        get => _requirementsForFreqConvInformation;
        protected set
        {
            // The `as` cast stores null for any model that is not a ConverterRequirementsModel,
            // and the event is still raised.
            _requirementsForFreqConvInformation = value as ConverterRequirementsModel;
            RequirementsChanged?.Invoke(this, EventArgs.Empty);
        }

    }

    #region IController

    /// <summary>
    /// Subscriptions come before the first calculation. RegisterMotorNotifications is given the
    /// motor id read at this moment.
    /// </summary>
    public virtual void Initialize()
    {
        ChangeObserver.Register(this, ReadOnlyAxis.Id, MotorCreatedOrRemovedNotifications);
        ChangeObserver.Register(this, ReadOnlyAxis.Id, _portfolioNotifications);
        RegisterMotorNotifications(this, ReadOnlyAxis.GetMotorId());
        UpdateRequirementsForConverterInformation();
    }



    public virtual void Deinitialize()
    {
        // Removes every subscription of this controller, including the motor ones made through the
        // base helper.
        ChangeObserver.UnRegisterAll(this);
    }

    #endregion IController

    #region IChangeObservable

    Type IChangeNotifiable.GetType() => GetType();

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleMotorCreationOrRemoval(this, notifications);
        UpdateRequirementsForConverterInformation();
    }

    #endregion IChangeObservable

    #region Helpers

    /// <summary>
    /// Checks run in a fixed order. With no converter data, the model gets third flag true and no
    /// requirements. With no MotorId, the first three flags are false. Otherwise the validation
    /// state decides. For example, Valid with a selected motor and both factories present gives
    /// first flag true, with requirements computed from the motor data and the calculated voltages.
    /// </summary>
    private void UpdateRequirementsForConverterInformation()
    {
        // Null is passed as the second argument. A missing factory also yields null here, which
        // takes the first early return.
        var converterData = _converterDataFactory?.GetConverterData(ReadOnlyAxis.Id, null);
        if (converterData == null)
        {
            RequirementsModel = new ConverterRequirementsModel(false, false, true, false, null);
            return;
        }

        (CalculatedVoltages? calculatedVoltages, var sameMains) = converterData.GetAllCalculatedVoltages();
        // This voltage goes into every later model, even when no motor requirements are computed
        // and the first argument stays null.
        SZDouble lowestSupplyVoltage = converterData.GetLowestSupplyVoltage();
        var converterIsSelected = converterData.IsConverterSelected();

        ConverterApplicationRequirementsUI converterApplicationRequirements =
            new ConverterApplicationRequirementsUI(null, lowestSupplyVoltage);

        if (string.IsNullOrWhiteSpace(MotorId))
        {
            RequirementsModel = new ConverterRequirementsModel(false, false, false, converterIsSelected,
                converterApplicationRequirements);
            return;
        }

        switch (ReadOnlyAxis.GetValidateMotorValidationState())
        {
            case ValidationState.Waiting:
                RequirementsModel = new ConverterRequirementsModel(false, true, false, converterIsSelected,
                    converterApplicationRequirements);
                break;
            case ValidationState.NotValid:
                RequirementsModel = new ConverterRequirementsModel(false, false, true, converterIsSelected,
                    converterApplicationRequirements);
                break;
            case ValidationState.Valid:
                // converterData being non-null already implies _converterDataFactory is set. So
                // motor selection and the motor factory decide this branch.
                if (ReadOnlyAxis.IsMotorSelected() && _motorData4ConverterDimensioningFactory != null && _converterDataFactory != null)
                {
                    // Uses the voltages and the sameMains flag read from the converter data above.
                    converterApplicationRequirements = new ConverterApplicationRequirementsUI(_motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(ReadOnlyAxis.Id)
                        .GetConverterApplicationRequirements(calculatedVoltages, sameMains), lowestSupplyVoltage);
                    RequirementsModel = new ConverterRequirementsModel(true, false, false, converterIsSelected,
                        converterApplicationRequirements);
                }
                else
                {
                    RequirementsModel = new ConverterRequirementsModel(false, false, false, converterIsSelected,
                        converterApplicationRequirements);
                }

                break;
            // Any other validation state produces the same model as NotValid.
            default:
                RequirementsModel = new ConverterRequirementsModel(false, false, true, converterIsSelected,
                    converterApplicationRequirements);
                break;
        }
    }

    #endregion Helpers
}
