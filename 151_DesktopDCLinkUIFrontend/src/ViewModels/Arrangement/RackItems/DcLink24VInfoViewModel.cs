using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using System.Windows;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// Values are set once in the constructor and raise no change notification, so a view bound to them
/// sees only the state at construction.
/// </summary>
public sealed class DcLink24VInfoViewModel : BindableBase
{
    /// <summary>
    /// Left side bridge view model
    /// </summary>
    public BridgeViewModel? LeftBridge { get; set; }

    /// <summary>
    /// Right side bridge view model
    /// </summary>
    public BridgeViewModel? RightBridge { get; set; }

    /// <summary>
    /// Visibility of the BusBar on the left side
    /// </summary>
    public Visibility BusBarVisibility { get; set; }

    /// <summary>
    /// Position of the terminal adapter
    /// </summary>
    public Shared.DCLink.DomainModel.DcLink24V.TerminalAdapterPosition? TerminalAdapterPosition { get; set; }

    /// <summary>
    /// Constructor which translate the ConsumerBridgeInfo
    /// </summary>
    /// <param name="terminalAdapterPosition">Position of the terminal adapter</param>
    /// <param name="busBarVisibility">Visibility of the BusBar</param>
    /// <param name="bridgeInfo">Bridge information of the consumer</param>
    /// <param name="toggleBridgeCommand">Command to toggle a bridge</param>
    public DcLink24VInfoViewModel(Shared.DCLink.DomainModel.DcLink24V.TerminalAdapterPosition? terminalAdapterPosition, Visibility busBarVisibility,
                                  Shared.DCLink.DomainModel.DcLink24V.ConsumerBridgeInfo? bridgeInfo,
                                  DelegateCommand<Shared.DCLink.DomainModel.DcLink24V.TwinBridgeId>? toggleBridgeCommand)
    {
        TerminalAdapterPosition = terminalAdapterPosition;
        BusBarVisibility = busBarVisibility;

        // Without bridge info both bridges stay null, but the terminal adapter position and busbar
        // visibility are still kept.
        if (bridgeInfo == null)
        {
            return;
        }

        // Each side is built on its own, so an item can show a left bridge, a right bridge, both
        // or neither.
        if (bridgeInfo.LeftBridge != null)
        {
            // Both bridges share the same command; the bridge id passed with it tells which one to
            // toggle.
            LeftBridge = new BridgeViewModel(
                IsInGroup: bridgeInfo.LeftBridge.IsInGroup,
                BridgeId: bridgeInfo.LeftBridge.BridgeId,
                ToggleBridgeCommand: toggleBridgeCommand);
        }

        if (bridgeInfo.RightBridge != null)
        {
            RightBridge = new BridgeViewModel(
                IsInGroup: bridgeInfo.RightBridge.IsInGroup,
                BridgeId: bridgeInfo.RightBridge.BridgeId,
                ToggleBridgeCommand: toggleBridgeCommand);
        }
    }

    /// <summary>
    /// Class to represent one bridge
    /// </summary>
    /// <param name="IsInGroup">Indicates if bridge is member of a group</param>
    /// <param name="BridgeId">Id of the bridge</param>
    /// <param name="ToggleBridgeCommand">Command to toggle a bridge</param>
    public sealed record BridgeViewModel(bool IsInGroup,
                                         Shared.DCLink.DomainModel.DcLink24V.TwinBridgeId BridgeId,
                                         DelegateCommand<Shared.DCLink.DomainModel.DcLink24V.TwinBridgeId>? ToggleBridgeCommand);
}
