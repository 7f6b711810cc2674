/*
 * Shows one control panel entry in an overview tree and lets the user edit or remove it. Editing
 * opens a catalog popup that is seeded from the current model through a value setter and selection
 * keyed by this item's id. The item is then rebuilt from the returned selections. Edit and remove
 * both take the model from the update handler, change its Items list in place and hand it back
 * through TransactionCompleted. Changes to Accessories raise notifications for the properties
 * derived from it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;

internal class ControlPanelViewModel : OverviewItemViewModel
{
    private readonly IControlPanelConfiguratorFactory _controlPanelConfiguratorFactory;
    private readonly Guid _itemId;
    private readonly IUpdateHandler _updateHandler;

    public ControlPanelViewModel(IUpdateHandler updateHandler, IControlPanelConfiguratorFactory controlPanelConfiguratorFactory, Guid itemId, ILocalizationService localization)
        : base(localization)
    {
        _updateHandler = updateHandler;
        _controlPanelConfiguratorFactory = controlPanelConfiguratorFactory;
        _itemId = itemId;
        RemovePanelCommand = new DelegateCommand(RemovePanel);
        EditPanelCommand = new DelegateCommand(EditPanel);
        Accessories.CollectionChanged += Accessories_CollectionChanged;
    }

    public ObservableCollection<ControlPanelAccessoryViewModel> Accessories { get; } = new();

    /// <summary>
    /// A new collection is built on each read, so bindings only see accessory changes when Children
    /// is re-raised in the handler below.
    /// </summary>
    public override ObservableCollection<IOverviewItemViewModel> Children => new(Accessories);

    /// <summary>
    /// A panel always counts as one; writes are ignored.
    /// </summary>
    public override int Count
    {
        get => 1;
        set { }
    }

    public ICommand EditPanelCommand { get; }

    public bool HasAccessories => Accessories.Any();

    public ICommand RemovePanelCommand { get; }

    public override bool ShowCommands => true;

    public override bool ShowCount => false;

    private void Accessories_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        OnPropertyChanged(nameof(HasAccessories));
        OnPropertyChanged(nameof(Children));
    }

    private void EditPanel()
    {
        var popupService = ServiceLocator.Current.GetInstance<IPluginPopupService>();

        var model = _updateHandler.GetControlPanelModel();
        var device = _updateHandler.GetDevice();

        var definition = new CatalogPopupDefinition
        {
            HeaderId = "Sinumerik.ControlPanels.AddMaschineControlPanel",
            HeaderButtons = PopupHeaderButtons.Close,
            Root = _controlPanelConfiguratorFactory.ControlPanelConfiguratorFor(device),
            Size = PopupSize.Standard,
            ValueSetter = new ControlPanelValueSetter(model, _itemId),
            Selection = new ControlPanelSelection(model, _itemId)
        };
        var result = popupService.ShowCatalog(definition);
        // Zero-count entries are dropped first, so the main item is the first selection the user
        // kept.
        var selections = result.Selections.Where(s => s.Count != 0).ToList();

        // If nothing was kept, or the first entry is not a configurator article, the method
        // returns and the model stays as it was.
        var mainItem = selections.FirstOrDefault()?.Item as ControlPanelConfiguratorArticle;
        if (mainItem is null)
        {
            return;
        }

        var accessories = new System.Collections.Generic.List<ControlPanelAccessoryModel>();
        // Every selection after the first becomes an accessory. For example, [panel A ×1, B ×2, C
        // ×0] gives panel A with accessory B ×2, since C was already filtered out.
        foreach (var selected in selections.Skip(1))
        {
            if (selected.Item is ControlPanelConfiguratorArticle accessory)
            {
                accessories.Add(new ControlPanelAccessoryModel { Mlfb = accessory.Mlfb, Count = selected.Count });
            }
        }

        PersistPanelToModel(model, mainItem.Mlfb, accessories);
        Mlfb = mainItem.Mlfb;

        _updateHandler.TransactionCompleted(model);
    }

    private void PersistPanelToModel(ControlPanelModel model, string newMlfb, System.Collections.Generic.List<ControlPanelAccessoryModel> accessories)
    {
        // Every entry with this id is removed before a single replacement is added, so repeated
        // edits never duplicate the item.
        model.Items.RemoveAll(it => it.Id == _itemId);
        // An empty or null Mlfb leaves the item removed and adds nothing back.
        if (!string.IsNullOrEmpty(newMlfb))
        {
            model.Items.Add(new ControlPanelModelItem
            {
                Id = _itemId,
                Mlfb = newMlfb,
                Accessories = accessories
            });
        }
    }

    private void RemovePanel()
    {
        var model = _updateHandler.GetControlPanelModel();
        // The entry and its accessories leave the model together because accessories are stored
        // inside the item.
        model.Items.RemoveAll(it => it.Id == _itemId);
        _updateHandler.TransactionCompleted(model);
    }
}
