/*
 * Circuit view model for a single IEC load group. Building the view adds one load group diagram at
 * the current left offset and top zero, then grows the circuit to fit it. The parent infeed is
 * looked up once through the helper and is used only as the key for restoring the stored zoom.
 * Cloning, deleting and drag-dropping infeeds, zoom updates and status changes are overridden with
 * empty bodies, so those base actions do nothing here.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;

public class LoadGroupCircuitViewModel : CircuitViewModel
{
    private readonly LoadGroupIecModel m_LoadGroupIecModel;
    private readonly InfeedIecModel m_Infeed;
    private readonly IInfeedIecHelper m_InfeedHelper;

    public LoadGroupCircuitViewModel(ICpdService cpdService, ICpdAssistant cpdAssistant,
        IPluginCommandFactory pluginCommandFactory, LoadGroupIecModel loadGroupIecModel,
        IInfeedIecHelper infeedIecHelper) : base(cpdService, cpdAssistant, pluginCommandFactory)
    {
        m_LoadGroupIecModel = loadGroupIecModel;
        m_InfeedHelper = infeedIecHelper;
        // A null helper or model gives a null infeed. A parent that is not an InfeedIecModel also
        // gives null through the as cast.
        m_Infeed = infeedIecHelper?.GetInfeedParent(loadGroupIecModel?.Group) as InfeedIecModel;
    }

    public override void CreateCircuitView()
    {
        base.CreateCircuitView();
        var loadGroupSldVm = CreateLoadGroupSld();
        ComponentCollection.Add(loadGroupSldVm);
        UpdateCircuitWidthAndHeightOnNewCircuitItemCreation(loadGroupSldVm);
    }

    private SingleLineDiagramLoadGroupIecViewModel CreateLoadGroupSld()
    {
        SingleLineDiagramLoadGroupIecViewModel sldVm = new SingleLineDiagramLoadGroupIecViewModel(m_Left, Constants.Const_Zero,
            m_LoadGroupIecModel, 
            m_CpdService, CpdAssistant, null, true, m_InfeedHelper);
        // The diagram's infeed is initialised before the view model is returned and added to
        // ComponentCollection.
        sldVm.InitInfeed();
        return sldVm;
    }

    private protected override void RestoreInfeedZoomValue()
    {
        string percentage = string.Empty;
        // Zoom is stored per infeed group under the circuit zoom key as an invariant-culture
        // string. When the service, storage or entry is missing, percentage ends up empty or null
        // and 1.0 is used. A stored "0.75" restores a zoom of 0.75.
        m_CpdService?.SessionStorage?.TryGetValue<string>(m_Infeed?.Group,
            SldConstants.CircuitZoomPercentage, out percentage);
        if (percentage.IsNullOrEmpty())
        {
            percentage = "1.0";
        }

        InfeedZoomValue = double.Parse(percentage ?? string.Empty, CultureInfo.InvariantCulture);
        // Pushes the restored value into the zoom control's view model as well.
        ZoomVM.Value = InfeedZoomValue;
    }

    private protected override void CloneInfeed(InfeedBaseViewModel infeedBaseViewModel, InfeedBaseModel infeedBaseModel,
        bool isUlInfeed)
    {
    }

    private protected override void DeleteInfeed(IEnumerable<InfeedBaseViewModel> infeedBaseViewModels)
    {
    }

    private protected override void SldDragDropHandler(InfeedBaseViewModel sourceInfeedVm,
        InfeedBaseViewModel destInfeedVm, IEnumerable<SingleLineDiagramBaseViewModel> singleLineDiagramViewModels,
        IGraph graph)
    {
    }

    private protected override void UpdateZoomValue(double value)
    {
    }

    public override void OnStatusChanged()
    {
    }
}
