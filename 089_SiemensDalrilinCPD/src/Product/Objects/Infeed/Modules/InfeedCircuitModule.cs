/*
 * Circuit panel module for infeed groups. OnShow picks the IEC or UL view model from the group
 * type, builds its circuit view and registers it with the status calculation service. OnChange
 * refreshes the view model's status and updates the IEC load feeder status when groups are added
 * or removed. OnHide undoes the registration and disposes the view model.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using InfeedIecModel = Siemens.Dalrilin.CPD.Common.Models.InfeedIecModel;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.CpdAssistant;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;

public class InfeedCircuitModule : InfeedCircuitModuleBase
{
    /// <summary>
    /// Built through the private constructor, so every service and helper field in this instance is
    /// null; the null-conditional calls below then become no-ops or yield null.
    /// </summary>
    public static InfeedCircuitModule ReferenceInstance { get; set; } = new InfeedCircuitModule();

    private readonly ICpdServiceContainer m_Services;
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly IInfeedUlHelper m_InfeedUlHelper;
    private readonly ICpdAssistant m_CpdAssistant;
    private readonly ICpdService m_CpdService;

    public override string GetTitle(System.Globalization.CultureInfo culture)
    {
        return TextProvider.GetText("CircuitModuleTitle", culture);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    private InfeedCircuitModule()
    {

    }

    public InfeedCircuitModule(ICpdServiceContainer services, IInfeedIecHelper infeedHelper, IInfeedUlHelper infeedUlHelper, ICpdAssistant cpdAssistant, ICpdService cpdService)
    {
        m_Services = services;
        m_InfeedHelper = infeedHelper;
        m_InfeedUlHelper = infeedUlHelper;
        m_CpdAssistant = cpdAssistant;
        m_CpdService = cpdService;
    }

    /// <summary>
    /// A view model that is not an IStatusUpdateListener is not notified; the load feeder update
    /// runs only for a non-null change set with at least one created or removed group, and passes a
    /// null sender.
    /// </summary>
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        (viewModel as IStatusUpdateListener)?.OnStatusChanged();
        if (changes != null)
        {
            if (changes.RemovedGroups.Any() || changes.CreatedGroups.Any())
            {
                m_CpdAssistant?.UpdateIecLoadFeederStatus(null, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Mirrors OnShow: the listener is unregistered before the view model is disposed.
    /// </summary>
    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        m_Services?.Backend.StatusCalculationService?.UnregisterListener(viewModel as IStatusUpdateListener);
        (viewModel as IDisposable)?.Dispose();
    }

    /// <summary>
    /// IEC is tested before UL; a group that is neither yields a null view model, which is returned
    /// without building a view or registering a listener.
    /// </summary>
    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        CircuitViewModel infeedCircuitViewModel = null;
        if (InfeedIecExtensibleGroupType.IsInfeedGroup(group))
        {
            var infeed = m_InfeedHelper?.GetInfeedFromInfeedGroup(group);
            // With a null IEC helper the infeed is null, and the cast passes that null to the view
            // model.
            infeedCircuitViewModel = new InfeedCircuitIecViewModel((InfeedIecModel)infeed, m_CpdService, m_CpdAssistant, m_InfeedHelper, new PluginCommandFactory());
        }

        else if (InfeedUlExtensibleGroupType.IsInfeedGroup(group))
        {
            var infeed = m_InfeedUlHelper?.GetInfeedFromInfeedGroup(group);
            infeedCircuitViewModel = new InfeedCircuitUlViewModel(infeed, m_CpdService, m_CpdAssistant, m_InfeedUlHelper, new PluginCommandFactory());
        }

        if (infeedCircuitViewModel != null)
        {
            // The circuit view is built before the view model is registered as a status listener.
            infeedCircuitViewModel.CreateCircuitView();
            m_Services?.Backend.StatusCalculationService?.RegisterListener(infeedCircuitViewModel);
        }
        return infeedCircuitViewModel;
    }
}
