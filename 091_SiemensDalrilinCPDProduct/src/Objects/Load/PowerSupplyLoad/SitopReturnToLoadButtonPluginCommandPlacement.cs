/*
 * Provides a button at the power supply configuration extension point that navigates from the
 * selected SITOP device back to the electrical load it belongs to. Visibility and execution find
 * that load the same way: read the selected device from the context, scan the feeders of the main
 * circuit environments, and take the first feeder whose load matches. The button is visible only
 * when such a load exists.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad;

/// <summary>
/// Command for navigating back to the load configuration.
/// </summary>
public class SitopReturnToLoadButtonPluginCommandPlacement : CpdPluginCommandPlacement
{
    private readonly IContextProvider m_ContextProvider;

    private readonly INavigationService m_NavigationService;
    private readonly IReadOnlyGraph m_Graph;
    private readonly ITextProvider m_TextProvider;

    private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;

    /// <summary>
    /// Initializes a new instance of the <see cref="SitopReturnToLoadButtonPluginCommandPlacement"/> class.
    /// </summary>
    /// <param name="pluginCommandFactory">The plugin command factory.</param>
    /// <param name="contextProvider">The context provider.</param>
    /// <param name="navigationService">The navigation service.</param>
    /// <param name="graph">The graph.</param>
    /// <param name="textProvider">The text provider.</param>
    /// <param name="mainCircuitEnvironments">The main circuit environments.</param>
    public SitopReturnToLoadButtonPluginCommandPlacement(IPluginCommandFactory pluginCommandFactory, IContextProvider contextProvider, INavigationService navigationService, IReadOnlyGraph graph, ITextProvider textProvider, ICpdMainCircuitEnvironments mainCircuitEnvironments)
        : base(pluginCommandFactory)
    {
        m_ContextProvider = contextProvider;
        m_NavigationService = navigationService;
        m_Graph = graph;
        m_TextProvider = textProvider;
        m_MainCircuitEnvironments = mainCircuitEnvironments;
    }

    /// <inheritdoc />
    public override string TransactionTextId => null;

    /// <inheritdoc />
    public override Guid Location => ExtensionPoints.PowerSupplyConfigure;

    /// <inheritdoc />
    public override string GetText()
    {
        return m_TextProvider.GetText("SitopReturnToLoadButtonText");
    }

    /// <inheritdoc />
    public override void Execute(IGraph accessor, object parameter)
    {
        // Execute resolves against the graph passed in by the caller, while IsVisible has no graph
        // argument and uses the injected one.
        var cpdElectricalLoad = GetAssociatedLoad(accessor);
        if (cpdElectricalLoad is not null)
        {
            m_NavigationService.Navigate((INavigable)cpdElectricalLoad);
        }
    }

    /// <inheritdoc />
    public override bool IsVisible()
    {
        return GetAssociatedLoad(m_Graph) is not null;
    }

    private ICpdElectricalLoad GetAssociatedLoad(IReadOnlyGraph graph)
    {
        // The context value is the device the user selected; anything that is not an
        // IReadOnlyDevice is treated like no selection.
        var sitopDevice = m_ContextProvider.GetContextValue(ContextValues.SelectedDevice) as IReadOnlyDevice;
        if (sitopDevice is null)
        {
            return null;
        }

        // Returns null when no feeder matches, because the null-conditional skips AssociatedLoad
        // on a null FirstOrDefault result.
        var load = m_MainCircuitEnvironments.GetFeeders(graph).FirstOrDefault(feeder => IsFittingLoad(feeder.AssociatedLoad, sitopDevice, graph))?.AssociatedLoad;
        return load;
    }

    /// <summary>
    /// A load fits only if it is a power supply load and its device stores the selected device's Id
    /// under the associated-SITOP property.
    /// </summary>
    private static bool IsFittingLoad(ICpdElectricalLoad load, IReadOnlyDevice sitopDevice, IReadOnlyGraph graph)
    {
        if (load.LoadType != CpdElectricalLoadType.PowerSupply)
        {
            return false;
        }

        // A missing or non-string property value becomes null, so the Id check below fails for any
        // non-null Id.
        var associatedSitopId = graph.GetDevice(load.DeviceId).GetProperty(Constants.AssociatedSitopIdKey) as string;
        if (associatedSitopId != sitopDevice.Id)
        {
            return false;
        }

        return true;
    }
}
