/*
 * Supplies the input for the motor module details calculation and keeps its change-observer
 * registrations current. The order number comes either from a one-shot selection made through
 * SetOrderNumberToShowDetails or from the converter's selected base type. Registration covers the
 * axis's control unit assignment notification and, separately, tap position notifications on
 * whichever control unit is assigned. When an assignment notification arrives, Notify moves the
 * control unit registration to the new id before handing the notifications to the base class.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;

public class DetailsControllerStrategy : BaseDetailsControllerStrategy<GetMotorModuleDetailsInput,
    Shared.Converter.ApplicationServices.Common.GetMotorModuleDetailsResult>
{
    private readonly IMotorModuleInputFactory _inputFactory;

    /// <summary>
    /// Used to store the control unit id that is currently registered to receive notifications
    /// </summary>
    private string _cuId;

    /// <summary>
    /// Used to store the momo orderNumber that has to be used separately to create the input.
    /// This is required to show the momo details for the orderNumber selected by the user under basetype search criteria changes
    /// </summary>
    private string _orderNumber;

    /// <summary>
    /// Used to identify if the input is generated using _orderNumber above
    /// </summary>
    private bool _userSelectionOnBasetypeList;

    /// <summary>
    /// Used both to register on the axis and to filter incoming notifications in
    /// HandleCuAssignmentChanges.
    /// </summary>
    private readonly HashSet<int> _cuAssignmentNotifications = new() { (int)AxisNotifications.CuAssigned };
    private readonly HashSet<int> _cuNotifications = new() { (int)CuElectricalNotifications.TapPositionSet };

    public DetailsControllerStrategy(IChangeObserver changeObserver, IReadOnlyAxis axis,
        IMotorModuleInputFactory inputFactory) : base(changeObserver, axis)
    {
        _inputFactory = inputFactory;
        _userSelectionOnBasetypeList = false;
    }

    protected override void RegisterForAnyEvents()
    {
        // The axis is registered first; the control unit is registered only if one is assigned at
        // that moment.
        ChangeObserver.Register(this, ReadOnlyAxis.Id, _cuAssignmentNotifications);
        RegisterControlUnitNotifications(ReadOnlyAxis.GetAssignedControlUnitId());
    }

    public override GetMotorModuleDetailsInput GetInputData()
    {
        string orderNumber;
        // The flag is consumed here, so only the first input after SetOrderNumberToShowDetails
        // uses the stored number; later inputs fall back to the converter.
        if (_userSelectionOnBasetypeList)
        {
            orderNumber = _orderNumber;
            _userSelectionOnBasetypeList = false;
        }
        else
        {
            // A null converter yields a null order number.
            orderNumber = Converter?.GetSelectedBaseTypeOrderNumber();
        }

        return new GetMotorModuleDetailsInput(
            _inputFactory.CreateMotorModuleCalculationsInput(ReadOnlyAxis.Id, orderNumber, ConsiderOptions));
    }

    protected override IReadOnlyBaseConverter GetConverter()
    {
        return ReadOnlyAxis.GetMotorModule();
    }

    public void SetOrderNumberToShowDetails(string orderNumber, bool considerOptions)
    {
        // Hyphens are stripped, for example "AB-12-3" becomes "AB123"; a null order number stays
        // null.
        _orderNumber = orderNumber?.Replace("-", string.Empty);
        _userSelectionOnBasetypeList = true;
        ConsiderOptions = considerOptions;
        // The flag and ConsiderOptions are set before this call, so the input built in response
        // uses the stored order number.
        OnRelevantInputChanged(this, EventArgs.Empty);
    }

    public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Registration is moved before the base class handles the notifications, so the current
        // control unit is already observed.
        HandleCuAssignmentChanges(notifications);

        base.Notify(notifications);
    }

    private void HandleCuAssignmentChanges(IEnumerable<OccurredNotifications> notifications)
    {
        // Only the first notification set whose object id matches the axis is checked.
        OccurredNotifications
            cuNotification = notifications.FirstOrDefault(x => x.ObjectId == ReadOnlyAxis.Id);
        if (cuNotification == null ||
            !cuNotification.GetNotificationIds().Intersect(_cuAssignmentNotifications).Any())
        {
            return;
        }

        // The old control unit is dropped first so its tap position notifications stop; if the new
        // id is blank, no control unit stays registered and _cuId remains null.
        UnRegisterControlUnitNotifications();
        RegisterControlUnitNotifications(ReadOnlyAxis.GetAssignedControlUnitId());
    }

    private void RegisterControlUnitNotifications(string cuId)
    {
        if (string.IsNullOrWhiteSpace(cuId))
        {
            return;
        }

        _cuId = cuId;
        ChangeObserver.Register(this, cuId, _cuNotifications);
    }

    private void UnRegisterControlUnitNotifications()
    {
        // Without a stored id there is nothing to unregister.
        if (string.IsNullOrWhiteSpace(_cuId))
        {
            return;
        }

        ChangeObserver.UnRegister(this, _cuId);
        _cuId = null;
    }
}
