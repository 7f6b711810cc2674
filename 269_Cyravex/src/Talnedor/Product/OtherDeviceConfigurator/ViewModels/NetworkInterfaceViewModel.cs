using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator.ViewModels
{
  /// <summary>
  /// Viewmodel for <see cref="NetworkInterface"/>.
  /// </summary>
  public class NetworkInterfaceViewModel : ViewModelBase
  {
    /// <summary>
    /// Both Profinet and non-Profinet choosers store the same "CanBeMaster" key, so these ids are
    /// only display text; the stored value is a flag, present or removed.
    /// </summary>
    private const string CanBeControllerTextId = "OtherDeviceConfigurator.Networking.CanBeController";
    private const string CanNotBeControllerTextId = "OtherDeviceConfigurator.Networking.CanNotBeController";
    private const string CanBeMasterTextId = "OtherDeviceConfigurator.Networking.CanBeMaster";
    private const string CanNotBeMasterTextId = "OtherDeviceConfigurator.Networking.CanNotBeMaster";
    private const string TooltipTextId = "OtherDeviceConfigurator.Networking.NetworkInterfaceType.NotEnabled";

    private readonly ISolutionGraph _solutionGraph;
    private readonly NetworkInterfaceLogic _networkInterfaceLogic;

    private bool _isCanBeMasterChooserVisible;

    /// <summary>
    /// Initializes a new instance of the <see cref="NetworkInterfaceViewModel"/> class.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="networkInterface">The network interface.</param>
    /// <param name="productService">The product service.</param>
    public NetworkInterfaceViewModel(ISolutionGraph solutionGraph, NetworkInterface networkInterface, IProductService productService)
    {
      _solutionGraph = solutionGraph;
      NetworkInterface = networkInterface;
      _networkInterfaceLogic = new NetworkInterfaceLogic(productService, _solutionGraph);
    }

    /// <summary>
    /// Gets a value indicating whether this instance is profinet.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is profinet; otherwise, <c>false</c>.
    /// </value>
    public bool IsProfinet => NetworkType == "Profinet";

    /// <summary>
    /// Gets the profinet primary options.
    /// </summary>
    /// <value>
    /// The profinet primaries.
    /// </value>
    public static ObservableCollection<string> ProfinetPrimaries { get; } = new ObservableCollection<string>()
    {
      CanNotBeControllerTextId,
      CanBeControllerTextId
    };

    /// <summary>
    /// Gets the non profinet primary options.
    /// </summary>
    /// <value>
    /// The non profinet primaries.
    /// </value>
    public static ObservableCollection<string> NonProfinetPrimaries { get; } = new ObservableCollection<string>()
    {
      CanBeMasterTextId,
      CanNotBeMasterTextId
    };

    /// <summary>
    /// Gets or sets the value if the network interface "IsMaster".
    /// </summary>
    /// <value>
    /// The profinet primary.
    /// </value>
    public string ProfinetPrimary
    {
      // A missing "CanBeMaster" key reads as false, so an interface with no key shows as "cannot
      // be controller".
      get => NetworkInterface.GetKeyValueAsBool("CanBeMaster")
        ? CanBeControllerTextId
        : CanNotBeControllerTextId;
      set
      {
        // Comparing against the current getter value avoids rewriting the property and raising a
        // change when the chooser re-sends the shown option.
        if (ProfinetPrimary == value)
        {
          return;
        }

        // Any value other than the "can be controller" id removes the key, including null or an
        // unknown id.
        if (value == CanBeControllerTextId)
        {
          NetworkInterface.SetProperty("CanBeMaster", true);
        }
        else
        {
          // The key is removed rather than set to false, so the absence of the key is the only
          // "false" state written here.
          NetworkInterface.RemoveProperty("CanBeMaster");
        }

        RaisePropertyChanged(nameof(ProfinetPrimary));
      }
    }

    /// <summary>
    /// Gets or sets the value for every network interface, which is not profinet.
    /// </summary>
    /// <value>
    /// The non profinet primary.
    /// </value>
    public string NonProfinetPrimary
    {
      // Reads the same key as ProfinetPrimary, so a change through either property changes both;
      // only the raised notification differs.
      get => NetworkInterface.GetKeyValueAsBool("CanBeMaster")
        ? CanBeMasterTextId
        : CanNotBeMasterTextId;

      set
      {
        if (NonProfinetPrimary == value)
        {
          return;
        }

        // Any value other than the "can be master" id removes the key.
        if (value == CanBeMasterTextId)
        {
          NetworkInterface.SetProperty("CanBeMaster", true);
        }
        else
        {
          NetworkInterface.RemoveProperty("CanBeMaster");
        }

        RaisePropertyChanged(nameof(NonProfinetPrimary));
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is can be master chooser visible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is can be master chooser visible; otherwise, <c>false</c>.
    /// </value>
    public bool IsCanBeMasterChooserVisible
    {
      get => _isCanBeMasterChooserVisible;
      set
      {
        if (value == _isCanBeMasterChooserVisible)
        {
          return;
        }

        _isCanBeMasterChooserVisible = value;
        RaisePropertyChanged(nameof(IsCanBeMasterChooserVisible));
      }
    }

    /// <summary>
    /// Gets the is network type chooser enabled.
    /// </summary>
    /// <value>
    /// The is network type chooser enabled.
    /// </value>
    public bool IsNetworkTypeChooserEnabled => _networkInterfaceLogic.CanChooseType(NetworkInterface);

    /// <summary>
    /// Gets the tool tip.
    /// </summary>
    /// <value>
    /// The tool tip.
    /// </value>
    public string ToolTip => IsNetworkTypeChooserEnabled ? null : TooltipTextId;

    /// <summary>Gets the network interface.</summary>
    public NetworkInterface NetworkInterface { get; }

    /// <summary>
    /// Gets or sets the type of the network.
    /// </summary>
    /// <value>
    /// The type of the network.
    /// </value>
    public string NetworkType
    {
      get => NetworkInterface.NetworkType;
      set
      {
        // Skipping an unchanged type avoids running the command, which would otherwise reset the
        // ports to the first plug type.
        if (NetworkInterface.NetworkType == value)
        {
          return;
        }

        // The type change goes through a command that also receives a plug type for the ports; the
        // first possible plug type for the new network type is used, or null if there is none.
        new ChangeNetworkInterfaceTypeCommand
        {
          NetworkInterface = NetworkInterface,
          NewNetworkType = value,
          PlugTypeForPorts = NetworkInterfaceLogic.GetPossiblePortTypes(value).FirstOrDefault()
        }.Execute(null);
      }
    }

    /// <summary>
    /// Gets the network types.
    /// </summary>
    /// <value>
    /// The network types.
    /// </value>
    public static IEnumerable<string> NetworkTypes => NetworkInterfaceLogic.AvailableNetworkTypes();

    /// <summary>Gets or sets the name.</summary>
    public string Name
    {
      get => NetworkInterface.Name;
      set => NetworkInterface.Name = value;
    }

    /// <summary>
    /// Gets or sets the position in the article.
    /// </summary>
    /// <value>
    /// The position in the article.
    /// </value>
    public string PositionInArticle
    {
      // PositionInArticle is zero-based internally and shown one-based, so internal 0 displays as
      // "1".
      get => (NetworkInterface.PositionInArticle + 1).ToString();
      set
      {
        // Non-numeric input is ignored and the stored position stays as it was.
        if (!int.TryParse(value, out int newPosition))
        {
          return;
        }

        // The shown one-based number is converted back, so entering "3" targets internal position
        // 2.
        var internalPosition = newPosition - 1;
        // The list includes this interface itself, so re-entering its own current position counts
        // as taken and yields the lowest free position instead.
        var networkInterfaces = _solutionGraph.GetDeviceForNetworkInterface(NetworkInterface).GetNetworkInterfaces(_solutionGraph).ToList();
        NetworkInterface.PositionInArticle = IsPositionUnique(networkInterfaces, internalPosition) ? internalPosition : GetUniquePositionNumber(networkInterfaces);
      }
    }

    /// <summary>
    /// True when no interface in the list already holds the given zero-based position.
    /// </summary>
    private static bool IsPositionUnique(IEnumerable<NetworkInterface> networkInterfaces, int position)
    {
      return !networkInterfaces.Any(ni => ni.PositionInArticle.Equals(position));
    }

    /// <summary>
    /// Returns the lowest zero-based position not held by any interface, searching 0 to Count;
    /// with positions 0, 1, 3 among four interfaces it returns 2.
    /// </summary>
    private static int GetUniquePositionNumber(IReadOnlyCollection<NetworkInterface> networkInterfaces)
    {
      for (int counter = 0; counter <= networkInterfaces.Count; counter++)
      {
        if (networkInterfaces.Any(ni => ni.PositionInArticle.Equals(counter)))
        {
          continue;
        }

        return counter;
      }

      // Count interfaces cannot hold all Count+1 positions searched above, so this is not reached
      // in practice.
      return 0;
    }

    /// <summary>
    /// Refreshes the viewmodel.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();
      // Passing null notifies that every property changed, so bindings re-read all values after a
      // refresh.
      RaisePropertyChanged(null);
    }
  }
}
