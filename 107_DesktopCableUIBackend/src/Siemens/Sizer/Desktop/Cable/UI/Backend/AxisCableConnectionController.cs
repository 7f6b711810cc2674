/*
 * Keeps the cable connection data of one axis current. It owns two device controllers and six
 * connection controllers, feeds them the result of a possible-connections search strategy, and
 * raises AxisCableConnectionChanged after each refresh. Initialize must run before the other
 * members, because it registers with the change observer, initializes the children and creates the
 * strategy with its state machine; Deinitialize undoes that setup. Two paths lead to a refresh,
 * the strategy's ResultChanged event and change observer Notify calls, and both end in Update. The
 * motor, alien motor and converter ids are cached in string properties, so a newly created device
 * replaces the old registration instead of adding a second one.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetPossibleConnections;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Backend;

public class AxisCableConnectionController : IAxisCableConnectionController, IController, IChangeNotifiable
{
    #region Properties
    private IPossibleConnectionsControllerStrategyFactory PossibleConnectionsControllerStrategyFactory { get; }
    /// <summary>
    /// Assigned together with the state machine in Initialize and null until then, so Deinitialize,
    /// Update and ForceVentilationConnectionAvailable need Initialize to have run first.
    /// </summary>
    private IControllerStrategyResult<GetPossibleConnectionsResult> GetPossibleConnectionsControllerStrategy { get; set; }
    private IControllerStateMachine GetPossibleConnectionsControllerStateMachine { get; set; }
    private IAxis Axis { get; }
    private ICable Cable { get; }
    private ISizerGlobalization Globalization { get; }
    private IChangeObserver ChangeObserver { get; }

    /// <summary>
    /// 20001
    /// 20013
    /// 20002
    /// 20005, 20007, 20009, 20017, 20018
    /// </summary>
    private readonly HashSet<int> _axisNotifications = 
                   [NotificationIds.AxisMotorCreated,
                    NotificationIds.AxisAlienMotorCreated,
                    NotificationIds.AxisDriveSystemCreated,
                    NotificationIds.AxisConverterCreated,
                    20007,
                    20009,
                    NotificationIds.AxisSDriveSystemCreated,
                    NotificationIds.AxisDdcDriveSystemCreated];

    /// <summary>
    /// 30004
    /// </summary>
    private readonly HashSet<int> _motorNotifications = [NotificationIds.MotorForceVentilationWindAvailableChanged];

    /// <summary>
    /// 31000
    /// </summary>
    private readonly HashSet<int> _alienMotorNotifications = [NotificationIds.AlienMotorDescriptionChanged];

    /// <summary>
    /// 40005
    /// </summary>
    private readonly HashSet<int> _converterNotifications = [NotificationIds.ConverterArticleChanged];

    /// <summary>
    /// 50001, 50002
    /// </summary>
    private readonly HashSet<int> _cableNotifications = [NotificationIds.CableDms1CableSegmentationTypeChanged,
                                                         NotificationIds.CableDms2CableSegmentationTypeChanged];

    /// <summary>
    /// Each of these three ids is the one currently registered with ChangeObserver for its device
    /// kind; null or empty means no registration is held for that kind.
    /// </summary>
    private string AlienMotorId       { get; set; }
    private string MotorId            { get; set; }
    private string ConverterId        { get; set; }
    #endregion

    #region Constructor
    /// <summary>
    /// Every child controller is built here but stays idle until Initialize. The six connection
    /// controllers receive the same axis and cable and differ only in the persisted data provider
    /// passed in.
    /// </summary>
    public AxisCableConnectionController(IAxis axis, ICableDeviceControllerFactory cableDeviceControllerFactory, 
                                         ICableConnectionControllerFactory cableConnectionControllerFactory,
                                         IPossibleConnectionsControllerStrategyFactory possibleConnectionsControllerStrategyFactory,
                                         IChangeObserver changeObserver, ISizerGlobalization globalization)
    {
        ArgumentNullException.ThrowIfNull(axis);
        ArgumentNullException.ThrowIfNull(cableDeviceControllerFactory);
        ArgumentNullException.ThrowIfNull(cableConnectionControllerFactory);
        ArgumentNullException.ThrowIfNull(possibleConnectionsControllerStrategyFactory);
        ArgumentNullException.ThrowIfNull(changeObserver);

        Axis = axis;
        PossibleConnectionsControllerStrategyFactory = possibleConnectionsControllerStrategyFactory;
        ChangeObserver = changeObserver;

        MotorDeviceController = cableDeviceControllerFactory.Create(Axis, ProductType.Motor);
        // The motor controller is always created for ProductType.Motor, while the converter
        // controller uses whatever product type the axis reports for its converter.
        ConverterDeviceController = cableDeviceControllerFactory.Create(Axis, Axis.GetConverterProductType());

        // The cable is read once here and shared by the connection controllers; other members call
        // Axis.GetCable() again when they need it.
        Cable = Axis.GetCable();
        PowerConnectionController = cableConnectionControllerFactory.Create(axis, Cable, new PowerCableConnectionPersistedDataProvider());
        SignalConnectionController = cableConnectionControllerFactory.Create(axis, Cable, new SignalCableConnectionPersistedDataProvider());
        BrakeConnectionController = cableConnectionControllerFactory.Create(axis, Cable, new BrakeCableConnectionPersistedDataProvider());
        TemperatureConnectionController = cableConnectionControllerFactory.Create(axis, Cable, new TemperatureCableConnectionPersistedDataProvider());
        FirstDirectMachineEncoderConnectionController = cableConnectionControllerFactory.Create(axis, Cable, new Dms1CableConnectionPersistedDataProvider());
        SecondDirectMachineEncoderConnectionController = cableConnectionControllerFactory.Create(axis, Cable, new Dms2CableConnectionPersistedDataProvider());

        Globalization = globalization;
    }
    #endregion

    #region IAxisCableConnectionController
    /// <summary>
    /// An error suppresses pending. For example, a running search (ServiceIsPending true) with
    /// failed validation (ValidationErrorOccurred true) gives ErrorOccurred true and IsPending
    /// false. Both properties read flags that only UpdateServiceState and UpdateValidationState
    /// set, so they stay false until the first Update.
    /// </summary>
    public bool IsPending => (ServiceIsPending || ValidationIsPending) && !ErrorOccurred;
    public bool ErrorOccurred => ServiceErrorOccurred || ValidationErrorOccurred;
    #region ForceVentilationConnectionAvailable
    /// <summary>
    /// False while pending or in error, and also while the search has produced no result yet.
    /// </summary>
    public bool ForceVentilationConnectionAvailable
    {
        get
        {
            if (IsPending || ErrorOccurred)
            {
                return false;
            }

            return GetPossibleConnectionsControllerStrategy.ServiceResult?.IsMotorForceVentilated ?? false;
        }
    }
    #endregion
    /// <summary>
    /// Axes that are neither ELV-integrated nor drive-system axes give false, and so does a missing
    /// motor. An ELV-integrated axis that is not a drive-system axis and has a motor gives true
    /// without further checks.
    /// </summary>
    public bool IsDriveSystemMotorMountedAxis
    {
        get
        {
            if (!Axis.IsAxis4ElvIntegrated() && !Axis.IsAxis4DriveSystem())
            {
                return false;
            }

            IMotor motor = Axis.GetMotor();

            if (motor == null)
            {
                return false;
            }

            if (Axis.IsAxis4DriveSystem())
            {
                // The comparison with false holds only when a base type data id exists and is not
                // null or empty. In that case the axis counts as motor-mounted when the converter
                // container of the drive system lists no article of type PrimaryProduct.
                if (motor.GetSelectedBaseTypeDataId()?.IsBaseTypeDataIdNullOrEmpty() == false)
                {
                    return motor.GetArticlesFromConverterContainer4DriveSystem().ToList().FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct) == default(ArticleWithQuantity);
                }

                // Without a base type data id, the answer comes from the motor's dimensioning
                // specifications for the selected control mode; if those specifications are
                // missing, the result is false.
                MotorDimensioningSpecifications motorDimensioningSpecifications = motor.GetMotorDimensioningSpecifications(Axis.GetSelectedControlMode());

                if (motorDimensioningSpecifications == null)
                {
                    return false;
                }

                return motorDimensioningSpecifications.InverterMounting == InverterMounting.MotorMounted;
            }

            return true;
        }
    }
    /// <summary>
    /// Raised by NotifyChange at the end of Initialize and of every Update.
    /// </summary>
    public event EventHandler AxisCableConnectionChanged;
    #endregion


    #region IAxisCableConnectionController
    #region DeviceControllers
    public ICableDeviceController MotorDeviceController { get; }
    public ICableDeviceController ConverterDeviceController { get; }
    #endregion
    #region CableConnectionControllers
    public ICableConnectionController PowerConnectionController                      { get; }
    public ICableConnectionController SignalConnectionController                      { get; }
    public ICableConnectionController BrakeConnectionController                       { get; }
    public ICableConnectionController TemperatureConnectionController                 { get; }
    public ICableConnectionController FirstDirectMachineEncoderConnectionController   { get; }
    public ICableConnectionController SecondDirectMachineEncoderConnectionController  { get; }
    #endregion
    #region AddDirectMachineEncoderAvailable
    public bool AddDirectMachineEncoderAvailable
    {
        get
        {
            if (IsPending || ErrorOccurred)
            {
                return false;
            }

            // The null-conditional on the strategy makes this false before Initialize has created
            // it, as well as when the search result is missing.
            return GetPossibleConnectionsControllerStrategy?.ServiceResult?.CanAddDirectMeasuringSystem ?? false;
        }
    }
    #endregion
    #region AddDirectMachineEncoder()
    /// <summary>
    /// Fills the first free direct measuring system slot. If DMS1 has no segmentation type, DMS1
    /// receives a fixed non-null value and the method returns. Otherwise DMS2 is filled if it is
    /// empty. When both slots are already set, nothing changes and no Update or change event
    /// happens. A non-null segmentation type is what GetFirstDirectMachineEncoderAvailable treats
    /// as present.
    /// </summary>
    public void AddDirectMachineEncoder()
    {
        ICable cable = Axis.GetCable();

        if (cable.GetDms1CableSegmentationType() == null)
        {
            cable.SetDms1CableSegmentationType((CableSegmentationType)(-100));
            // Refreshes the states and the children and raises the change event at once, without
            // waiting for an observer notification.
            Update();

            return;
        }

        if (cable.GetDms2CableSegmentationType() == null)
        {
            cable.SetDms2CableSegmentationType((CableSegmentationType)(-100));
            Update();
        }
    }
    #endregion
    #region GetFirstDirectMachineEncoderAvailable()
    /// <summary>
    /// True once DMS1 has any segmentation type, including the value written by
    /// AddDirectMachineEncoder.
    /// </summary>
    public bool GetFirstDirectMachineEncoderAvailable()
    {
        return Axis.GetCable().GetDms1CableSegmentationType() != null;
    }
    #endregion



    #region AxisName
    public string AxisName => Axis?.Name;
    #endregion
    #region AxisNameAndPath
    /// <summary>
    /// Joins each group path element with " &gt; " and appends the axis name. For example, the path
    /// ["A","B"] and the name "X" give "A &gt; B &gt; X", and an empty path gives just "X".
    /// </summary>
    public string AxisNameAndPath
    {
        get
        {
            string pathName = string.Empty;

            foreach (string pathElement in Axis.GetGroupPathNames())
            {
                pathName = pathName + pathElement + " > ";      
            }

            pathName += Axis.Name;

            return pathName;
        }
    }
    #endregion
    #region Initialize()
    /// <summary>
    /// ResultChanged is subscribed before the state machine is initialized, so a result that the
    /// state machine raises during its own initialization still reaches Update. The closing
    /// NotifyChange informs listeners even though Update has not run yet.
    /// </summary>
    public void Initialize()
    {
        RegisterForAdapterEvents();

        MotorDeviceController.Initialize();
        ConverterDeviceController.Initialize();
        PowerConnectionController.Initialize();
        SignalConnectionController.Initialize();
        BrakeConnectionController.Initialize();
        TemperatureConnectionController.Initialize();
        FirstDirectMachineEncoderConnectionController.Initialize();
        SecondDirectMachineEncoderConnectionController.Initialize();

        (GetPossibleConnectionsControllerStrategy, GetPossibleConnectionsControllerStateMachine) = PossibleConnectionsControllerStrategyFactory.Create(Axis, Globalization);
        GetPossibleConnectionsControllerStrategy.ResultChanged += OnResultChanged;
        GetPossibleConnectionsControllerStateMachine.Initialize();

        NotifyChange();
    }
    #endregion  
    #region Deinitialize()
    /// <summary>
    /// The handler is removed before the state machine is deinitialized, so results raised during
    /// teardown no longer call Update on children that are being deinitialized.
    /// </summary>
    public void Deinitialize()
    {
        GetPossibleConnectionsControllerStrategy.ResultChanged -= OnResultChanged;
        GetPossibleConnectionsControllerStateMachine.Deinitialize();

        UnRegisterFromAdapterEvents();

        MotorDeviceController.Deinitialize();
        ConverterDeviceController.Deinitialize();
        PowerConnectionController.Deinitialize();
        SignalConnectionController.Deinitialize();
        BrakeConnectionController.Deinitialize();
        TemperatureConnectionController.Deinitialize();
        FirstDirectMachineEncoderConnectionController.Deinitialize();
        SecondDirectMachineEncoderConnectionController.Deinitialize();
    }
    #endregion
    #endregion
    #region Updating
    #region OnResultChanged()
    private void OnResultChanged(object sender, EventArgs eventArgs)
    {
        Update();
    }
    #endregion
    #region Update()
    /// <summary>
    /// The service and validation flags are updated first, so IsPending, ErrorOccurred and the
    /// availability properties hold current values when the children refresh and listeners react.
    /// NotifyChange comes last, so listeners see the refreshed children.
    /// </summary>
    private void Update()
    {
        UpdateServiceState();
        UpdateValidationState();

        UpdateDeviceControllers();
        UpdateConnectionControllers();

        NotifyChange();
    }
    #endregion
    #region UpdateDeviceControllers()
    private void UpdateDeviceControllers()
    {
        MotorDeviceController.Update();
        ConverterDeviceController.Update();
    }
    #endregion
    #region UpdateConnectionControllers()
    /// <summary>
    /// Each connection controller receives its own part of the search result. When the result is
    /// null, the null-conditional access passes null to every controller.
    /// </summary>
    private void UpdateConnectionControllers()
    {
        PowerConnectionController.Update(CableConnectionType.Power, GetPossibleConnectionsControllerStrategy.ServiceResult?.PowerConnectionInfo);

        // The DQ info is used only when it is a valid connection and the cable has no stored
        // signal selection. For example, a valid DQ connection together with a stored selection
        // still uses SignalConnectionInfo.
        if ((GetPossibleConnectionsControllerStrategy.ServiceResult?.DqConnectionInfo.IsValidConnection ?? false) && !Axis.GetCable().IsSignalConnectionSelectionStored())
        {
            SignalConnectionController.Update(CableConnectionType.Signal, GetPossibleConnectionsControllerStrategy.ServiceResult?.DqConnectionInfo);
        }
        else
        {
            SignalConnectionController.Update(CableConnectionType.Signal, GetPossibleConnectionsControllerStrategy.ServiceResult?.SignalConnectionInfo);
        }

        BrakeConnectionController.Update(CableConnectionType.Brake, GetPossibleConnectionsControllerStrategy.ServiceResult?.BrakeConnectionInfo);
        TemperatureConnectionController.Update(CableConnectionType.Temperature, GetPossibleConnectionsControllerStrategy.ServiceResult?.TemperatureConnectionInfo);
        FirstDirectMachineEncoderConnectionController.Update(CableConnectionType.DirectMeasurementSystem1, GetPossibleConnectionsControllerStrategy.ServiceResult?.FirstMachineEncoderConnectionInfo);
        SecondDirectMachineEncoderConnectionController.Update(CableConnectionType.DirectMeasurementSystem2, GetPossibleConnectionsControllerStrategy.ServiceResult?.SecondMachineEncoderConnectionInfo);
    }
    #endregion
    #region UpdateServiceState()
    private bool ServiceIsPending { get; set; }
    private bool ServiceErrorOccurred { get; set; }
    private void UpdateServiceState()
    {
        // Pending and ServiceIsRunning count as pending, and ServiceFailed counts as an error.
        // Succeeded, Initial and any other value clear both flags.
        switch (GetPossibleConnectionsControllerStrategy.ServiceState)
        {
            case SearchServiceState.Pending:
            case SearchServiceState.ServiceIsRunning:

                ServiceIsPending = true;
                ServiceErrorOccurred = false;
                return;

            case SearchServiceState.ServiceSucceeded:
            case SearchServiceState.Initial:
            default:

                ServiceIsPending = false;
                ServiceErrorOccurred = false;
                return;

            case SearchServiceState.ServiceFailed:

                ServiceIsPending = false;
                ServiceErrorOccurred = true;
                return;
        }
    }
    #endregion
    #region UpdateValidationState()
    private bool ValidationIsPending { get; set; }
    private bool ValidationErrorOccurred { get; set; }
  
    private void UpdateValidationState()
    {
        // The validation state comes from the cable, not from the search: Pending sets pending,
        // Failed sets the error flag, and every other value clears both.
        switch (Axis.GetCable().GetCableConnectionsValidationState())
        {
            case ValidationState.Pending:
                ValidationIsPending = true;
                ValidationErrorOccurred = false;
                break;

            case ValidationState.Failed:
                ValidationIsPending = false;
                ValidationErrorOccurred = true;
                break;

            default:
                ValidationIsPending = false;
                ValidationErrorOccurred = false;
                break;
        }
    }
    #endregion
    #endregion
    #region Caching
    #region AlienMotorId
    #region OnAlienMotorCreatedOrRemoved()
    /// <summary>
    /// Reads the current alien motor id again. When no alien motor exists, the id is empty, so the
    /// helper drops the old registration and registers nothing new.
    /// </summary>
    private void OnAlienMotorCreatedOrRemoved()
    {
        RegisterForAlienMotorNotifications(Axis.GetAlienMotor()?.Id ?? string.Empty);
    }
    #endregion
    #endregion

    #region MotorId
    #region OnMotorCreatedOrRemoved()
    private void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorNotifications(Axis.GetMotor()?.Id ?? string.Empty);
    }
    #endregion
    #endregion

    #region Drive system
    #region OnDriveSystemCreatedOrRemoved()
    /// <summary>
    /// Creating a drive system also re-registers motor notifications, using the id that GetMotor
    /// returns at that moment.
    /// </summary>
    private void OnDriveSystemCreatedOrRemoved()
    {
        RegisterForMotorNotifications(Axis.GetMotor()?.Id ?? string.Empty);
    }
    #endregion
    #endregion

    #region ConverterId
    #region OnConverterCreatedOrRemoved()
    private void OnConverterCreatedOrRemoved()
    {
        RegisterForConverterNotifications(Axis.GetConverter()?.Id ?? string.Empty);
    }
    #endregion
    #endregion


    #region RegisterFrom/UnRegisterFromChangeObserver

    #region RegisterFor/UnRegisterForAlienMotorNotifications
    /// <summary>
    /// Any earlier alien motor registration is dropped first, so at most one alien motor id is
    /// registered at a time; an empty or null id leaves none.
    /// </summary>
    private void RegisterForAlienMotorNotifications(string id)
    {
        UnRegisterForAlienMotorNotifications();

        if (string.IsNullOrEmpty(id))
        {
            return;
        }

        AlienMotorId = id;

        ChangeObserver.Register(this, AlienMotorId, _alienMotorNotifications);
    }
    /// <summary>
    /// Does nothing when no id is cached. Clearing the cache afterwards means a repeated call does
    /// not unregister again.
    /// </summary>
    private void UnRegisterForAlienMotorNotifications()
    {
        if (string.IsNullOrEmpty(AlienMotorId))
        {
            return;
        }

        ChangeObserver.UnRegister(this, AlienMotorId);

        AlienMotorId = string.Empty;
    }
    #endregion
    #region RegisterFor/UnRegisterForMotorNotifications
    /// <summary>
    /// Same pattern as the alien motor helpers: remove the old motor registration, then register
    /// the new id only if it is non-empty.
    /// </summary>
    private void RegisterForMotorNotifications(string id)
    {
        UnRegisterForMotorNotifications();

        if (string.IsNullOrEmpty(id))
        {
            return;
        }

        MotorId = id;

        ChangeObserver.Register(this, MotorId, _motorNotifications);
    }
    private void UnRegisterForMotorNotifications()
    {
        if (string.IsNullOrEmpty(MotorId))
        {
            return;
        }

        ChangeObserver.UnRegister(this, MotorId);

        MotorId = string.Empty;
    }
    #endregion
    #region RegisterFor/UnRegisterForConverterNotifications
    /// <summary>
    /// Same replace-then-register pattern, applied to the converter id.
    /// </summary>
    private void RegisterForConverterNotifications(string id)
    {
        UnRegisterForConverterNotifications();

        if (string.IsNullOrEmpty(id))
        {
            return;
        }

        ConverterId = id;

        ChangeObserver.Register(this, ConverterId, _converterNotifications);
    }
    private void UnRegisterForConverterNotifications()
    {
        if (string.IsNullOrEmpty(ConverterId))
        {
            return;
        }

        ChangeObserver.UnRegister(this, ConverterId);

        ConverterId = string.Empty;
    }
    #endregion
    #endregion


    #region IChangeNotifiable
    #region Notify()
    /// <summary>
    /// Only the notification container that belongs to this axis's id drives re-registration.
    /// Update runs on every call, including calls that carry only motor, converter or cable
    /// notifications. FirstOrDefault yields null when the axis has no entry, and HandleAxisChanges
    /// then returns without acting.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
        Update();
    }
    #region HandleAxisChanges()
    /// <summary>
    /// The checks are independent, so one notification set can trigger several re-registrations in
    /// the same call.
    /// </summary>
    protected virtual void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains(NotificationIds.AxisMotorCreated))
        {
            OnMotorCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(NotificationIds.AxisAlienMotorCreated))
        {
            OnAlienMotorCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(NotificationIds.AxisDriveSystemCreated))
        {
            OnDriveSystemCreatedOrRemoved();
        }

        // Creating a converter, an S drive system or a DDC drive system each leads to the
        // converter id being read again.
        if (occurredNotifications.GetNotificationIds().Contains(NotificationIds.AxisConverterCreated) 
         || occurredNotifications.GetNotificationIds().Contains(NotificationIds.AxisSDriveSystemCreated) 
         || occurredNotifications.GetNotificationIds().Contains(NotificationIds.AxisDdcDriveSystemCreated))
        {
            OnConverterCreatedOrRemoved();
        }

    }
    #endregion
    #endregion

    #region RegisterFrom/UnRegisterFromAdapterEvents
    /// <summary>
    /// The axis id is registered with both the axis set and the cable set. At start, only one of
    /// alien motor or regular motor is registered, chosen by IsAxisWithAlienMotor; later creation
    /// notifications can register the other one.
    /// </summary>
    private void RegisterForAdapterEvents()
    {
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);
        ChangeObserver.Register(this, Axis.Id, _cableNotifications);

        if (Axis.IsAxisWithAlienMotor())
        {
            RegisterForAlienMotorNotifications(Axis.GetAlienMotor()?.Id ?? string.Empty);
        }
        else
        {
            RegisterForMotorNotifications(Axis.GetMotor()?.Id ?? string.Empty);
        }

        RegisterForConverterNotifications(Axis.GetConverter()?.Id ?? string.Empty);
    }

    /// <summary>
    /// The device registrations are removed through the helpers, which also clear the cached ids.
    /// The axis id is then unregistered with a single call.
    /// </summary>
    private void UnRegisterFromAdapterEvents()
    {
        UnRegisterForAlienMotorNotifications();
        UnRegisterForMotorNotifications();
        UnRegisterForConverterNotifications();

        ChangeObserver.UnRegister(this, Axis.Id);
    }
    #endregion
    #endregion

    #region NotifyChange()
    private void NotifyChange()
    {
        AxisCableConnectionChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion                          
    #endregion
                           
    #region IChangeNotifiable
    /// <summary>
    /// The explicit implementation returns the runtime type through object.GetType.
    /// </summary>
    System.Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
    #endregion
}
