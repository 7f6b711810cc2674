// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetPossibleConnections;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces;

/// <summary>
/// Gathers the controllers for one axis's cable connections: the motor and converter device
/// controllers, plus six connection controllers for power, signal, brake, temperature and two
/// direct machine encoders. Status flags report a pending or failed state and which optional
/// connections are available. AxisCableConnectionChanged signals changes to listeners. Through
/// IController and IChangeNotifiable it also joins the general controller and change-notification
/// contracts.
/// </summary>
public interface IAxisCableConnectionController : IController, IChangeNotifiable
{
    /// <summary>
    /// IsPending and ErrorOccurred are separate flags, so a caller must read both; nothing in the
    /// interface rules out both being true at once.
    /// </summary>
    bool IsPending { get; }
    bool ErrorOccurred { get; }
    bool ForceVentilationConnectionAvailable { get; }
    bool IsDriveSystemMotorMountedAxis { get; }
    event EventHandler AxisCableConnectionChanged;
    ICableDeviceController MotorDeviceController { get; }
    ICableDeviceController ConverterDeviceController { get; }
    /// <summary>
    /// All six connection slots share the ICableConnectionController type, so callers can handle
    /// them uniformly, for instance in one loop.
    /// </summary>
    ICableConnectionController PowerConnectionController { get; }
    ICableConnectionController SignalConnectionController { get; }
    ICableConnectionController BrakeConnectionController { get; }
    ICableConnectionController TemperatureConnectionController { get; }
    ICableConnectionController FirstDirectMachineEncoderConnectionController { get; }
    ICableConnectionController SecondDirectMachineEncoderConnectionController { get; }
    /// <summary>
    /// Encoder availability is split between a property for adding an encoder and a method for the
    /// first encoder, with no matching member for the second.
    /// </summary>
    bool AddDirectMachineEncoderAvailable { get; }
    bool GetFirstDirectMachineEncoderAvailable();
    string AxisName { get; }
    string AxisNameAndPath { get; }
}
