/*
 * Turns observer notifications about 24 V consumer inputs into one parameterless InputChanged
 * event. Register subscribes the device id to the converter consumer changes and the control unit
 * id to its auxiliary 24 V consumer change, and Unregister drops both. Notify never inspects which
 * notification arrived, so listeners must recompute whatever depends on these inputs.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers;

public sealed class MotorModule24VConsumersEventManager : IChangeNotifiable
{
    private readonly string _deviceId;
    private readonly string _cuId;
    private readonly IChangeObserver _changeObserver;

    public event EventHandler? InputChanged;
    
    /// <summary>
    /// Registered under the control unit id (_cuId), not the device id.
    /// </summary>
    private readonly HashSet<int> _driveCliqNotifications = new()
    {
        (int)CuElectricalNotifications.InternalAuxillary24VPowerConsumerChanged
    };
    
    /// <summary>
    /// Registered under the device id; any one of these five changes triggers InputChanged.
    /// </summary>
    private readonly HashSet<int> _converterNotifications = new()
    {
        (int)Converter24VConsumerNotifications.DmmNumberChanged,
        (int)Converter24VConsumerNotifications.LampsCountChanged,
        (int)Converter24VConsumerNotifications.SpeedSensorVoltageSupplyChanged,
        (int)Converter24VConsumerNotifications.StratedBrakeControlModuleCurrentChanged,
        (int)Converter24VConsumerNotifications.AdditionalConsumerChanged
    };
    public MotorModule24VConsumersEventManager(string deviceId, string cuId, IChangeObserver changeObserver)
    {
        _deviceId = deviceId;
        _cuId = cuId;
        _changeObserver = changeObserver;
    }

    public void Register()
    {
        _changeObserver.Register(this, _deviceId, _converterNotifications);
        _changeObserver.Register(this, _cuId, _driveCliqNotifications);
    }

    public void Unregister()
    {
        _changeObserver.UnRegisterAll(this);
    }
    
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Raised exactly once per batch, whatever the batch holds and however many notifications
        // it contains.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
    Type IChangeNotifiable.GetType() => GetType();
}
