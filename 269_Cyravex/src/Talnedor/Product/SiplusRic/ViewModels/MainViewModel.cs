/*
 * View model that hosts one SiplusRicMaster per refresh, built for the device currently selected
 * in the business layer. Refresh builds a new master with a TstViewModelFactory, starts it, swaps
 * it in and subscribes to its option changes. Each change creates a SiplusRicPersistence to write
 * the memory card selection. Change tracking is detached during Refresh and Reset and reattached
 * at the end of Refresh, and any tracked update triggers a full Refresh.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.Base.SelectionEngine.Wpf.ViewModel;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.SelectionEngine.Core;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;

namespace Cyravex.Talnedor.Product.SiplusRic.ViewModels;

internal class MainViewModel : ModuleViewModelBase, IObserver
{
    private readonly IStateMachineClientBusiness _business;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IDesktopSpecificServiceWrapper _desktopSpecificServiceWrapper;
    private readonly ITstServiceWrapper _serviceWrapper;
    /// <summary>
    /// The device is not cached: each read asks the business layer, so OnChange and Refresh use
    /// whatever device is selected at that moment.
    /// </summary>
    private Device _selectedDevice => _business.GetSelectedDevice();

    public MainViewModel(ITstServiceWrapper serviceWrapper, IDesktopSpecificServiceWrapper desktopSpecificServiceWrapper, IStateMachineClientBusiness business, IChangeTrackingService changeTrackingService) : base("SiplusRicConfigurator", null, null)
    {
        _serviceWrapper = serviceWrapper;
        _desktopSpecificServiceWrapper = desktopSpecificServiceWrapper;
        _business = business;
        _changeTrackingService = changeTrackingService;
    }

    public SiplusRicMaster Master { get; private set; }

    private void OnChange(object sender, EventArgs e)
    {
        // A new persistence object is built on every change, so it picks up the current master,
        // device and linked controller.
        var persistence = new SiplusRicPersistence(Master, _selectedDevice, _serviceWrapper);
        persistence.Persist();
    }

    public override void Refresh()
    {
        // Detaching first means changes made while the new master starts cannot call back into
        // Refresh through ObserverSubjectUpdated.
        _changeTrackingService.Manager.Detach(this);
        base.Refresh();

        var device = _selectedDevice;
        var master = new SiplusRicMaster(_serviceWrapper, device);
        var viewModelFactory = new TstViewModelFactory(_serviceWrapper, _desktopSpecificServiceWrapper, master);
        master.Start(viewModelFactory);

        ResetMaster(master);

        _changeTrackingService.Manager.Attach(this);
    }

    /// <summary>
    /// Unhooks and disposes the old master before replacing it, so its events no longer reach
    /// OnChange. With no argument it just clears Master. In both cases it raises the Master
    /// property change.
    /// </summary>
    private void ResetMaster(SiplusRicMaster newMaster = null)
    {
        if (Master != null)
        {
            Master.AnyOptionChanged -= OnChange;
            Master.Dispose();
        }

        Master = newMaster;

        if (Master != null)
        {
            Master.AnyOptionChanged += OnChange;
        }

        OnPropertyChanged(nameof(Master));
    }

    public override void Reset()
    {
        _changeTrackingService.Manager.Detach(this);
        ResetMaster();
        base.Reset();
    }

    /// <summary>
    /// Any update from the change tracking manager rebuilds the master from scratch.
    /// </summary>
    public void ObserverSubjectUpdated(object sender, object arg)
    {
        Refresh();
    }
}
