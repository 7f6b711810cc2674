/*
 * Keeps the list of control panel view models for a master view and rebuilds it from the update
 * handler's control panel model on every update. AddNewPanel creates a panel view model with a
 * fresh Guid and runs its edit command, then starts a rebuild only if a Mlfb was chosen. That new
 * view model is not added here; the panel appears only through the model that the rebuild reads.
 * Every change to ControlPanels raises notifications for CanAddControlPanel and HasControlPanel,
 * so bindings to either follow the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;

internal abstract class ControlPanelMasterViewModelBase : MasterViewModelBase, IControlPanelConfiguratorFactory
{
    public abstract bool               CanAddControlPanel { get; }
    public ObservableCollection<ControlPanelViewModel> ControlPanels { get; } = [];

    public abstract CatalogConfigurator ControlPanelConfiguratorFor(Device device);

    protected ControlPanelMasterViewModelBase(IUpdateHandler updateHandler, ILocalizationService localizationService)
    {
        LocalizationService = localizationService;
        UpdateHandler       = updateHandler;
        AddNewPanelCommand  = new DelegateCommand(AddNewPanel);
        // Subscribing here, once, means that each Clear and Add in UpdatedExternally raises the
        // two dependent properties again.
        ControlPanels.CollectionChanged += ControlPanels_CollectionChanged;
    }

    public ICommand AddNewPanelCommand { get; }

    public virtual bool HasControlPanel => ControlPanels.Any();

    protected ILocalizationService LocalizationService { get; }

    protected IUpdateHandler UpdateHandler { get; }

    private void AddNewPanel()
    {
        var panelVm = new ControlPanelViewModel(UpdateHandler, this, Guid.NewGuid(), LocalizationService);

        panelVm.EditPanelCommand.Execute(null);

        // The Mlfb is read right after the edit command returns, and a null or empty Mlfb skips
        // the rebuild.
        if(string.IsNullOrEmpty(panelVm.Mlfb))
        {
            return;
        }

        UpdatedExternally();
    }

    private void ControlPanels_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        OnPropertyChanged(nameof(CanAddControlPanel));
        OnPropertyChanged(nameof(HasControlPanel));
    }

    public override void Update()
    {
        UpdatedExternally();
    }

    /// <summary>
    /// Clearing first means repeated calls for the same panel never stack up duplicate accessories.
    /// </summary>
    private void UpdateAccessoryViewModels(ControlPanelViewModel panel, IEnumerable<ControlPanelAccessoryModel> accessories)
    {
        panel.Accessories.Clear();

        foreach(var accessoryModel in accessories)
        {
            panel.Accessories.Add(new ControlPanelAccessoryViewModel(accessoryModel, LocalizationService));
        }
    }

    /// <summary>
    /// The list is rebuilt rather than diffed. Each model item gets a new view model with its Id
    /// and Mlfb, plus fresh accessory view models. Clear and each Add raise CollectionChanged
    /// separately.
    /// </summary>
    public override void UpdatedExternally()
    {
        var configuratorModel = UpdateHandler.GetControlPanelModel();

        ControlPanels.Clear();

        foreach(var model in configuratorModel.Items)
        {
            // Mlfb kann leer sein
            var panelVm = new ControlPanelViewModel(UpdateHandler, this, model.Id, LocalizationService) {Mlfb = model.Mlfb};

            UpdateAccessoryViewModels(panelVm, model.Accessories);

            ControlPanels.Add(panelVm);
        }
    }
}
