using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;

/// <summary>
/// ViewModel for the <see cref="Port"/> data entitiy. It is used for the displaying of information.
/// </summary>
public class PortPropertiesViewModel : InformationBaseViewModel
{
    private Port _port;

    /// <summary>
    /// Initializes a new instance of the <see cref="PortPropertiesViewModel" /> class.
    /// </summary>
    /// <param name="configuratorCore">The <see cref="ConfiguratorCore" />.</param>
    /// <param name="port">The <see cref="Port" />.</param>
    public PortPropertiesViewModel(ConfiguratorCore configuratorCore, Port port)
      : base(configuratorCore, string.Empty)
    {
        _port = port;
    }

    /// <summary>
    /// Gets the name of the device.
    /// </summary>
    /// <value>The name of the device.</value>
    public string DeviceName => ConfiguratorCore.SolutionGraph.GetParent<Device>(_port) is { } device ? device.Name : string.Empty;

    /// <summary>
    /// Gets the port id.
    /// </summary>
    /// <value>The port id.</value>
    public string PortId => _port.Id;

    /// <summary>
    /// Gets or sets the name of the port.
    /// </summary>
    /// <value>The name of the port.</value>
    public string PortName
    {
        get => _port.Name;
        set
        {
            _port.Name = value;
            RaisePropertyChanged("PortName");
        }
    }

    /// <summary>
    /// Gets the network interface name.
    /// </summary>
    /// <value>The name of the network interface.</value>
    public string? NetworkInterfaceName => _port?.NetworkInterface?.Name;

    /// <summary>
    /// Gets the article of the network interface of the port.
    /// </summary>
    /// <value>The article of the network interface of the port.</value>
    private IArticle? CurrentArticle => GetArticleForNetworkInterface();

    /// <summary>
    /// Gets a value indicating whether [show multi field protocol property].
    /// </summary>
    public bool ShowMultiFieldProtocolProperty => CurrentArticle != null && (ConfiguratorCore?.ProductService?.IsMemberOfArticleGroup(CurrentArticle.Mlfb, "MultiField") == true);

    /// <summary>
    /// Gets the multi field protocol.
    /// </summary>
    /// <value>The multi field protocol.</value>
    public string MultiFieldProtocol => ShowMultiFieldProtocolProperty ? ((IGraphElement)CurrentArticle!).GetProperty("MultiFieldProtocol") as string ?? string.Empty
                                    : string.Empty;

    /// <summary>
    /// Gets the article of the network interface of the port.
    /// </summary>
    /// <returns> The <see cref="Article"/> of the network interface, or the module if it is a bus adapter. </returns>
    private Article? GetArticleForNetworkInterface()
    {
        // A port with no network interface or no matching article gives null here, so
        // CurrentArticle is null and the multi-field protocol stays hidden.
        var networkInterface = NetworkHelper.GetNetworkInterface(ConfiguratorCore.SolutionGraph, _port);
        var protocolArticle = NetworkHelper.GetArticleForNetworkInterface(ConfiguratorCore.SolutionGraph, networkInterface);

        if (protocolArticle == null)
        {
            return null;
        }

        if (!IsBusAdapter(protocolArticle))
        {
            return protocolArticle;
        }

        // For a bus adapter, the multi-field check and protocol read come from the module the
        // adapter belongs to, not from the adapter article.
        return GetModuleForBusAdapter(protocolArticle);
    }

    /// <summary>
    /// Get the RTE module (RTB and RTE adapter) for the given RTE module base unit
    /// </summary>
    /// <param name="article">RTE module base unit, which the RTE adapter is plugged into</param>
    /// <returns>The RTE module (RTB and RTE adapter)</returns>
    private Module? GetModuleForBusAdapter(Article article)
    {
        return ConfiguratorCore.SolutionGraph.GetModule(article);
    }

    private bool IsBusAdapter(IArticle article)
    {
        return ConfiguratorCore.ProductService.IsMemberOfArticleGroup(article.Mlfb, "BusAdapter");
    }

    /// <inheritdoc />
    public override bool IsIdentifiableStillInGraph()
    {
        // A reset or unset port counts as gone from the graph without querying it.
        if (_port == null)
        {
            return false;
        }

        return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_port);
    }

    /// <inheritdoc />
    public override void Refresh(object? newObject)
    {
        base.Refresh(newObject);

        // Swaps in the new port only when its Id differs; the same port passed again keeps the
        // existing instance.
        if (newObject is Port port && port.Id != _port.Id)
        {
            _port = port;
        }

        // Only DeviceName and PortName are re-raised; bindings to the multi-field protocol
        // properties are not notified by this refresh.
        RaisePropertyChanged(nameof(DeviceName));
        RaisePropertyChanged(nameof(PortName));
    }

    /// <inheritdoc />
    public override void RefreshIfSameObject(object? newObject)
    {
        // Events for other ports are ignored, so this view only refreshes for the port it
        // currently shows.
        if (newObject is Port port && PortId == port.Id)
        {
            Refresh(port);
        }
    }
}
