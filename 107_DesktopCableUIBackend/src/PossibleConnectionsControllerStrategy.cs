/*
 * Collects the inputs for the possible-connections search from one axis and keeps the search state
 * and result that a controller state machine reports back. GetInputData reads motor info,
 * converter info, the encoder evaluation and whether DMS1 and DMS2 cable segmentation types are
 * stored. The Set... methods store state and result, and each assignment raises ResultChanged.
 * RegisterForEvents subscribes to the change observer for the axis and its current motor or alien
 * motor and converter. Notify then re-subscribes when those objects change and raises
 * InputChanged, so the search can be rerun. UnregisterFromEvents removes every subscription that
 * RegisterForEvents and Notify created.
 */
using Shared.Cable.ApplicationServices.SS_GetPossibleConnections;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Cable.UI.Backend.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Cable.UI.Backend;

internal class PossibleConnectionsControllerStrategy : IControllerStrategy<GetPossibleConnectionsInput, GetPossibleConnectionsResult>, IControllerStrategyResult<GetPossibleConnectionsResult>, IChangeNotifiable
{
    #region Dependencies aus Konstruktor

    public IAxis Axis { get; }

    public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }

    public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }

    public ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }

    public IEncoderEvaluationInterfaceProvider EncoderEvaluationInterfaceProvider { get; }

    private IChangeObserver ChangeObserver { get; }

    public ISizerGlobalization Globalization { get; }

    public PossibleConnectionsControllerStrategy(
        IAxis axis,
        ISelectedMotorInfoFactory selectedMotorInfoFactory,
        ISelectedConverterInfoFactory selectedConverterInfoFactory,
        ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
        IEncoderEvaluationInterfaceProvider encoderEvaluationInterfaceProvider,
        IChangeObserver changeObserver,
        ISizerGlobalization globalization)
    {
        Axis = axis;
        SelectedMotorInfoFactory = selectedMotorInfoFactory;
        SelectedConverterInfoFactory = selectedConverterInfoFactory;
        SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
        EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
        ChangeObserver = changeObserver;
        Globalization = globalization;
    }

    #endregion

    #region Backend-Notifications

    /// <summary>
    /// Ids of the objects this instance is currently subscribed to. A null or empty value means no
    /// subscription, and the UnRegister helpers check for that before calling the observer.
    /// </summary>
    private string AlienMotorId { get; set; }
    private string MotorId { get; set; }
    private string ConverterId { get; set; }

    /// <summary>
    /// Registered under Axis.Id. HandleAxisChanges reacts to each of these ids by re-reading the
    /// motor, alien motor or converter from the axis and moving the matching subscription.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new HashSet<int>
    {
        20013,
        20001,
        20002,
        20005,
        20017,
        20018
    };
    /// <summary>
    /// Also registered under Axis.Id, so cable changes arrive in the same notification container as
    /// axis changes and only raise InputChanged.
    /// </summary>
    private readonly HashSet<int> _cableNotifications = new HashSet<int>
    {
        50001
    };
    private readonly HashSet<int> _motorNotifications = new HashSet<int>
    {
        30004
    };
    private readonly HashSet<int> _alienMotorNotifications = new HashSet<int>
    {
        31000
    };
    private readonly HashSet<int> _converterNotifications = new HashSet<int>
    {
        40005
    };

    /// <summary>
    /// Raised on every Notify call, whichever ids occurred.
    /// </summary>
    public event EventHandler? InputChanged;

    /// <summary>
    /// The axis and cable sets both go to Axis.Id. An axis with an alien motor subscribes to the
    /// alien motor, and any other axis subscribes to the motor, never both. A converter
    /// subscription is made only for an axis that is not a drive-system axis. A missing object
    /// gives an empty id, which the helpers skip without subscribing.
    /// </summary>
    public void RegisterForEvents()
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

        if (!Axis.IsAxis4DriveSystem())
        {
            RegisterForConverterNotifications(Axis.GetConverter()?.Id ?? string.Empty);
        }
    }

    /// <summary>
    /// The per-object subscriptions are removed first and their stored ids cleared, so a later
    /// RegisterForEvents starts clean. A single UnRegister call then drops both sets registered
    /// under Axis.Id.
    /// </summary>
    public void UnregisterFromEvents()
    {
        UnRegisterForAlienMotorNotifications();
        UnRegisterForMotorNotifications();
        UnRegisterForConverterNotifications();

        ChangeObserver.UnRegister(this, Axis.Id);
    }

    #endregion

    #region IControllerStrategy Implementation

    /// <summary>
    /// Converter info comes from the drive-system factory when IsAxis4DriveSystem is true, and from
    /// the regular factory otherwise. The two booleans only say whether a DMS1 or DMS2 segmentation
    /// type is stored, not which type. The encoder evaluation is built for the current culture.
    /// </summary>
    public GetPossibleConnectionsInput GetInputData()
    {
        var motorInfo = SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id);
        var converterInfo = Axis.IsAxis4DriveSystem()
            ? SelectedConverterInfoFactory4DriveSystem.GetSelectedConverterInfo(Axis.Id)
            : SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id);

        IEncoderEvaluation? encoderEvaluation = EncoderEvaluationInterfaceProvider.CreateEncoderEvaluation(Axis.Id,
            Globalization.GetCurrentCulture());

        return new GetPossibleConnectionsInput(
            new Shared.Cable.ApplicationServices.Common.SelectedProductInfoAtCableEnds(
                motorInfo,
                converterInfo),
            Axis.GetCable().GetDms1CableSegmentationType().HasValue,
            Axis.GetCable().GetDms2CableSegmentationType().HasValue,
            encoderEvaluation
        );
    }

    /// <summary>
    /// Always reports Valid, so the inputs never block a search.
    /// </summary>
    public Shared.Common.Infrastructure.Commons.ValidationState GetStateOfInputs()
    {
        return Shared.Common.Infrastructure.Commons.ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        ServiceState = state;
    }

    public int Progress { get; }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(GetPossibleConnectionsResult result)
    {
        ServiceResult = result;
    }

    public event EventHandler? ResultChanged;

    /// <summary>
    /// Both this setter and the ServiceState setter raise ResultChanged on every assignment, even
    /// when the value is unchanged.
    /// </summary>
    public GetPossibleConnectionsResult? ServiceResult
    {
        get => _serviceResult;
        private set
        {
            _serviceResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public SearchServiceState ServiceState
    {
        get => _serviceState;
        private set
        {
            _serviceState = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private GetPossibleConnectionsResult? _serviceResult;
    private SearchServiceState _serviceState;

    #endregion

    #region IChangeNotifiable Implementation

    /// <summary>
    /// Only the container whose ObjectId equals Axis.Id is examined. Notifications raised for the
    /// motor, alien motor or converter ids therefore change no subscriptions and only raise
    /// InputChanged afterwards.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Each id is checked on its own, so one batch can move several subscriptions. For example, a
    /// batch holding 20001 and 20017 re-subscribes both the motor and the converter. A null
    /// container, which means no axis notification, returns at once.
    /// </summary>
    protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains(20001))
        {
            OnMotorCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(20013))
        {
            OnAlienMotorCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(20002))
        {
            OnDriveSystemOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains(20005)
            || occurredNotifications.GetNotificationIds().Contains(20017)
            || occurredNotifications.GetNotificationIds().Contains(20018))
        {
            OnConverterCreatedOrRemoved();
        }
    }

    private void OnAlienMotorCreatedOrRemoved()
    {
        RegisterForAlienMotorNotifications(Axis.GetAlienMotor()?.Id ?? string.Empty);
    }

    private void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorNotifications(Axis.GetMotor()?.Id ?? string.Empty);
    }

    private void OnDriveSystemOrRemoved()
    {
        RegisterForMotorNotifications(Axis.GetMotor()?.Id ?? string.Empty);
    }

    /// <summary>
    /// The old converter subscription is dropped before the new id is checked. A removed converter
    /// (empty id) leaves no subscription, and a replaced one leaves no stale registration. The
    /// motor and alien motor helpers follow the same pattern.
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

    private void OnConverterCreatedOrRemoved()
    {
        RegisterForConverterNotifications(Axis.GetConverter()?.Id ?? string.Empty);
    }

    /// <summary>
    /// Resetting the id to empty makes repeated calls no-ops and keeps UnRegister from being called
    /// with an empty id.
    /// </summary>
    private void UnRegisterForConverterNotifications()
    {
        if (string.IsNullOrEmpty(ConverterId))
        {
            return;
        }

        ChangeObserver.UnRegister(this, ConverterId);
        ConverterId = string.Empty;
    }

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

    private void UnRegisterForAlienMotorNotifications()
    {
        if (string.IsNullOrEmpty(AlienMotorId))
        {
            return;
        }

        ChangeObserver.UnRegister(this, AlienMotorId);
        AlienMotorId = string.Empty;
    }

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

    /// <summary>
    /// The explicit interface member forwards to object.GetType, so the observer sees the runtime
    /// type.
    /// </summary>
    Type IChangeNotifiable.GetType() => this.GetType();

    #endregion
}
