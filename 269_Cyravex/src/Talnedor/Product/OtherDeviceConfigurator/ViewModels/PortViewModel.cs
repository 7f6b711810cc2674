using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator.ViewModels
{
  /// <summary>
  /// Viewmodel for port editor.
  /// </summary>
  public class PortViewModel : ViewModelBase
  {
    private const string TooltipTextId = "OtherDeviceConfigurator.Networking.PortType.NotEnabled";

    private readonly Port _port;
    private ObservableCollection<string> _portTypes;

    /// <summary>
    /// Initializes a new instance of the <see cref="PortViewModel"/> class.
    /// </summary>
    /// <param name="networkInterface">The network interface.</param>
    /// <param name="port">The port.</param>
    /// <param name="number">The number.</param>
    public PortViewModel(NetworkInterface networkInterface, Port port, int number)
    {
      // NetworkInterface is set first because RefreshPortTypes reads its network type and PortType
      // reads the port.
      NetworkInterface = networkInterface;
      _port = port;
      Number = number;

      // Loads the plug type options and, for an existing port, snaps its plug type to one of them.
      RefreshPortTypes(networkInterface.NetworkType);
    }

    /// <summary>
    /// Occurs when [port type defined].
    /// </summary>
    public event Action<PortViewModel, string> PortTypeDefined;

    /// <summary>
    /// Gets a value indicating whether this instance is editable.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is editable; otherwise, <c>false</c>.
    /// </value>
    public bool IsEditable => Port != null;

    /// <summary>
    /// Gets a value indicating whether this instance is port type chooser enabled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is port type chooser enabled; otherwise, <c>false</c>.
    /// </value>
    public bool IsPortTypeChooserEnabled => _port?.Connector == null;

    /// <summary>
    /// Gets or sets the name of the port.
    /// </summary>
    /// <value>
    /// The name of the port.
    /// </value>
    public string Name
    {
      // Port may be null for a placeholder row, so the getter guards it while the setter expects
      // the port to exist, matching IsEditable.
      get => Port?.Name;
      set => Port.Name = value;
    }

    /// <summary>
    /// Gets the network interface.
    /// </summary>
    /// <value>
    /// The network interface.
    /// </value>
    public NetworkInterface NetworkInterface { get; }

    /// <summary>
    /// Gets the number.
    /// </summary>
    /// <value>
    /// The number.
    /// </value>
    public int Number { get; }

    /// <summary>
    /// Gets the port.
    /// </summary>
    /// <value>
    /// The port.
    /// </value>
    public Port Port => _port;

    /// <summary>
    /// Gets or sets the type of the port.
    /// </summary>
    /// <value>
    /// The type of the port.
    /// </value>
    public string PortType
    {
      // An absent port reports an empty string, so the equality check below treats it as "no type
      // chosen".
      get => _port == null ? string.Empty : _port.PlugTypeGroup;
      set
      {
        if (PortType == value)
        {
          return;
        }

        // Without a port, the chosen type is only passed to PortTypeDefined subscribers and
        // nothing is stored here.
        if (_port == null)
        {
          PortTypeDefined?.Invoke(this, value);
          return;
        }

        _port.PlugTypeGroup = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the port types.
    /// </summary>
    /// <value>
    /// The port types.
    /// </value>
    public ObservableCollection<string> PortTypes
    {
      get => _portTypes;
      set
      {
        _portTypes = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Gets the tool tip.
    /// </summary>
    /// <value>
    /// The tool tip.
    /// </value>
    public string ToolTip => IsPortTypeChooserEnabled ? null : TooltipTextId;

    private void RefreshPortTypes(string networkType)
    {
      // The current plug type is captured before PortTypes is replaced so it can be kept if it is
      // still valid.
      var currentPortType = PortType;
      PortTypes = new ObservableCollection<string>(NetworkInterfaceLogic.GetPossiblePortTypes(networkType));

      if (_port == null)
      {
        return;
      }

      // With no possible plug types the port keeps whatever plug type it already had.
      if (!PortTypes.Any())
      {
        return;
      }

      // A plug type not valid for the network type is replaced by the first option; a valid one is
      // kept.
      if (currentPortType == null
          || !PortTypes.Contains(currentPortType))
      {
        PortType = PortTypes.First();
      }
      else
      {
        PortType = currentPortType;
      }
    }
  }
}
