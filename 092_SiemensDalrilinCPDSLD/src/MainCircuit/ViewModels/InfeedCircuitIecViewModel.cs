using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;

/// <summary>
/// View model handles main circuit.
/// </summary>
/// <seealso cref="CircuitViewModel" />
public class InfeedCircuitIecViewModel : CircuitViewModel
{
    private InfeedIecModel m_Infeed;
    private readonly IInfeedIecHelper m_InfeedHelper;

    /// <summary>
    /// Initializes a new instance of the <see cref="InfeedCircuitIecViewModel" /> class.
    /// </summary>
    /// <param name="infeed">The infeed iec.</param>
    /// <param name="cpdService">The CPD service.</param>
    /// <param name="cpdAssistant">The CPD assistant.</param>
    /// <param name="infeedIecHelper">The IInfeedHelper object.</param>
    /// <param name="pluginCommandFactory">The plugin command factory</param>
    public InfeedCircuitIecViewModel(InfeedIecModel infeed, ICpdService cpdService, ICpdAssistant cpdAssistant,
        IInfeedIecHelper infeedIecHelper, IPluginCommandFactory pluginCommandFactory) : base(cpdService, cpdAssistant, pluginCommandFactory)
    {
        m_Infeed = infeed;
        m_InfeedHelper = infeedIecHelper;
        // Called from the constructor, which is why the override is sealed: a further override
        // would run before its own class is initialised.
        RestoreInfeedZoomValue();
    }

    /// <summary>
    /// To create the Circuit View model.
    /// </summary>
    public override void CreateCircuitView()
    {
        base.CreateCircuitView();

        // The infeed is added after the base has built the common components, and the circuit size
        // then grows to fit it.
        var infeedVm = CreateInfeedIec(m_Left, m_Top, m_Infeed, m_InfeedHelper, false);
        ComponentCollection.Add(infeedVm);
        UpdateCircuitWidthAndHeightOnNewCircuitItemCreation(infeedVm);
    }

    /// <summary>
    /// Drag Drop RightPanel Sld Handler.
    /// Replace complete Infeed with the dragged complete infeed source.
    /// </summary>
    /// <param name="sourceInfeedVm">The source infeed vm.</param>
    /// <param name="destInfeedVm">The destination infeed vm.</param>
    /// <param name="singleLineDiagramViewModels">The single line diagram view models.</param>
    /// <param name="graph">The graph.</param>
    private protected override void SldDragDropHandler(InfeedBaseViewModel sourceInfeedVm, InfeedBaseViewModel destInfeedVm,
        IEnumerable<SingleLineDiagramBaseViewModel> singleLineDiagramViewModels, IGraph graph)
    {
        MoveLoadFeedersAndUpdate(sourceInfeedVm, destInfeedVm as InfeedIecViewModel, singleLineDiagramViewModels,
            m_InfeedHelper, graph);
    }

    /// <summary>
    /// Delete Infeed from the group
    /// </summary>
    /// <param name="infeedBaseViewModels">The infeed view models.</param>
    private protected override void DeleteInfeed(IEnumerable<InfeedBaseViewModel> infeedBaseViewModels)
    {
        foreach (var infeedVm in infeedBaseViewModels)
        {
            // Each view model is disposed before the infeeds are removed from the group.
            infeedVm.Dispose();
        }

        DeleteInfeedFromGroup(m_InfeedHelper, infeedBaseViewModels);
    }

    private protected override void CloneInfeed(InfeedBaseViewModel infeedBaseViewModel, InfeedBaseModel infeedBaseModel,
        bool isUlInfeed)
    {
        void OnSuccess(IGraph graph, object param)
        {
            var infeedIecCopiedVm = CloneIecInfeed(m_Left, m_Top, infeedBaseModel as InfeedIecModel, m_InfeedHelper, graph,
                false);
            // The copy is parked at the placeholder position and saved, so the real position is
            // assigned when the circuit view is next created.
            infeedIecCopiedVm.Left = infeedIecCopiedVm.Top = SldConstants.InfeedPositionConstant; // Will be set when creating the Circuit View Model
            var command = new SaveInfeedPositionInMcvCommand(infeedIecCopiedVm.InfeedBase.Group);
            command.Execute(graph, infeedIecCopiedVm);
        }

        // The copy runs inside a delegate command so it happens in a graph transaction labelled
        // with the copied text.
        m_PluginCommandFactory.CreateDelegateCommand(OnSuccess, Siemens.Dalrilin.CPD.Common.Resources.Localization.Strings.InfeedCopied).Execute(null);
    }

    /// <summary>
    /// Updates the zoom value.
    /// Parameters: The new zoom value.
    /// </summary>
    /// <param name="value">Zoom Value.</param>
    private protected override void UpdateZoomValue(double value)
    {
        InfeedZoomValue = value;
        m_CpdService?.SessionStorage?.SetValue(m_Infeed?.Group, SldConstants.CircuitZoomPercentage, InfeedZoomValue);
    }

    /// <summary>
    /// Restore Infeed Zoom value.
    /// </summary>
    private protected sealed override void RestoreInfeedZoomValue()
    {
        var savedValue = string.Empty;
        // The zoom is kept per infeed group in session storage; a null service or group leaves the
        // value empty.
        m_CpdService?.SessionStorage?.TryGetValue(m_Infeed?.Group, SldConstants.CircuitZoomPercentage, out savedValue);

        if (savedValue.IsNullOrEmpty())
        {
            savedValue = "1.0"; // Default Zoom Value
        }

        // An empty value falls back to 1.0; a stored value that is not an invariant culture number
        // makes the parse throw.
        InfeedZoomValue = double.Parse(savedValue, System.Globalization.CultureInfo.InvariantCulture);
        ZoomVM.Value = InfeedZoomValue;
    }

    /// <summary>
    /// Called when [status changed].
    /// </summary>
    public override void OnStatusChanged()
    {
        if (m_Infeed != null)
        {
            // The infeed is looked up again by group because the old model may be stale; if the
            // group has no infeed left it becomes null and stays null on later changes.
            m_Infeed = m_InfeedHelper.GetInfeedList(m_Infeed.Group)
                .FirstOrDefault();
        }

        ReCreateCircuitView();
    }
}
