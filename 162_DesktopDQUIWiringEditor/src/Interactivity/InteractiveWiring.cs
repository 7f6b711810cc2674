/*
 * Drives the interactive drawing of a connection between two ports on a canvas. Outside code feeds
 * the mouse and key handlers, and each returns true when it consumed the input. A left click on a
 * free port starts an InteractiveWiringOperation, and mouse moves then drag its indicator line and
 * mark ports as selectable or forbidden. A second left click on an acceptable port runs the
 * connection command. A right click, Escape, or a left click outside any endpoint device cancels
 * the wiring, and StateChanged reports each start and end.
 */
using Desktop.Common.UI.Extensions;
using Desktop.DQ.UI.Backend.Models;
using Desktop.DQ.UI.Frontend.Commons.Enums;
using Desktop.DQ.UI.WiringEditor.Connections;
using Desktop.DQ.UI.WiringEditor.Controls;
using Desktop.DQ.UI.WiringEditor.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MouseButton = System.Windows.Input.MouseButton;

namespace Desktop.DQ.UI.WiringEditor.Interactivity;

internal sealed class InteractiveWiring
{
    private readonly Canvas _canvas;
    private readonly ICommand _createConnectionCommand;
    /// <summary>
    /// Null while idle. It is set from the start of wiring until finish or cancel, and
    /// IsWiringInProgress reads it.
    /// </summary>
    private InteractiveWiringOperation? _inProgressOperation;

    public event EventHandler<bool>? StateChanged;

    public bool IsWiringInProgress => _inProgressOperation is not null;

    public InteractiveWiring(Canvas canvas, ICommand createConnectionCommand)
    {
        _canvas = canvas;
        _createConnectionCommand = createConnectionCommand;
    }

    public bool TryHandleMouseMove(object? source, Point cursorPosition)
    {
        var target = (source as DependencyObject)?.FindVisualParent<PortControl>();
        var endpoint = UIEndpoint.CreateFromPort(target);

        if (IsWiringInProgress)
        {
            // While wiring, the line follows the cursor on every move, whatever lies under it.
            _inProgressOperation!.UpdateIndicatorLine(cursorPosition);

            if (CanFinishWiringWithEndpoint(endpoint))
            {
                target?.SetInteractivityStatus(PortInteractivityStatus.Selectable);

                return true;
            }

            // The source port itself is not marked Forbidden, so it keeps the Selected status it
            // got when wiring began.
            if (endpoint is not null && !IsEqualsToSource(endpoint))
            {
                target?.SetInteractivityStatus(PortInteractivityStatus.Forbidden);
            }

            return true;
        }

        if (CanStartWiringWithEndpoint(endpoint))
        {
            target?.SetInteractivityStatus(PortInteractivityStatus.Selectable);

            return true;
        }

        return false;
    }

    public bool TryHandleMouseLeftButtonUp(object? source)
    {
        var target = (source as DependencyObject)?.FindVisualParent<PortControl>();
        var endpoint = UIEndpoint.CreateFromPort(target);

        if (IsWiringInProgress)
        {
            if (CanFinishWiringWithEndpoint(endpoint))
            {
                FinishWiringWithEndpoint(endpoint!);
                return true;
            }

            // Cancel the operation only if not cofronted with a nested terminal module due to ambiguity (both the module and the terminal port can be targets at the same time)
            bool targetsMoreEndpointDevices = (source as DependencyObject)?.FindVisualParent<EndpointDeviceControl>() is not null;

            // If the click lands inside an EndpointDeviceControl, wiring stays in progress and
            // returning false leaves the click to other handlers.
            if (!targetsMoreEndpointDevices)
            {
                CancelWiring();
                return true;
            }

            return false;
        }

        if (CanStartWiringWithEndpoint(endpoint))
        {
            StartWiringWithEndpoint(endpoint!);
            return true;
        }

        return false;
    }

    public bool TryHandleMouseRightButtonUp()
    {
        if (IsWiringInProgress)
        {
            CancelWiring();
            return true;
        }

        return false;
    }

    public bool TryHandleKeyDown(Key key)
    {
        if (IsWiringInProgress && key == Key.Escape)
        {
            CancelWiring();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires a non-null endpoint whose port is not used, not reserved and not predefined.
    /// </summary>
    private static bool CanStartWiringWithEndpoint(UIEndpoint? endpoint) => endpoint is
    {
        Port: { IsUsed: false, IsReserved: false, IsPredefined: false }
    };

    private void StartWiringWithEndpoint(UIEndpoint endpoint)
    {
        _inProgressOperation = new InteractiveWiringOperation(endpoint, _canvas);
        _inProgressOperation.Initialize();
        StateChanged?.Invoke(this, true);
    }

    private bool CanFinishWiringWithEndpoint(UIEndpoint? endpoint)
    {
        // Any port on the source's own device is rejected. Other targets are judged by the
        // command's CanExecute, which gets the same parameter that Execute would get.
        if (_inProgressOperation is null || endpoint is null || endpoint.EndpointDevice.Id == _inProgressOperation.Source.EndpointDevice.Id)
        {
            return false;
        }

        var command = CreateCommandParam(endpoint);
        return _createConnectionCommand.CanExecute(command);
    }

    private void FinishWiringWithEndpoint(UIEndpoint endpoint)
    {
        if (_inProgressOperation is null)
        {
            return;
        }

        // The parameter is built before the operation is cleared, because CreateCommandParam reads
        // the source from it.
        var command = CreateCommandParam(endpoint);
        _createConnectionCommand.Execute(command);
        _inProgressOperation.Deinitialize();
        _inProgressOperation = null;
        StateChanged?.Invoke(this, false);
    }

    /// <summary>
    /// Public so owners can abort wiring. It does nothing and raises no event when idle.
    /// </summary>
    public void CancelWiring()
    {
        if (_inProgressOperation is not null)
        {
            _inProgressOperation.Deinitialize();
            _inProgressOperation = null;
            StateChanged?.Invoke(this, false);
        }
    }

    private bool IsEqualsToSource(UIEndpoint? endpoint)
    {
        if (_inProgressOperation is null || endpoint is null)
        {
            return false;
        }

        // Matches only when both the device id and the port number equal those of the source.
        return _inProgressOperation.Source.EndpointDevice.Id == endpoint.EndpointDevice.Id &&
            _inProgressOperation.Source.Port.Port == endpoint.Port.Port;
    }

    /// <summary>
    /// Throws when idle. The callers here reach it only after checking that an operation exists.
    /// </summary>
    private AddConnectionParam CreateCommandParam(UIEndpoint target)
    {
        if (_inProgressOperation is null)
        {
            throw new InvalidOperationException("No wiring operation is in progress");
        }

        return new AddConnectionParam()
        {
            SourceEndpointId = _inProgressOperation.Source.EndpointDevice.Id,
            SourcePort = _inProgressOperation.Source.Port.Port,
            TargetEndpointId = target.EndpointDevice.Id,
            TargetPort = target.Port.Port,
        };
    }
}
