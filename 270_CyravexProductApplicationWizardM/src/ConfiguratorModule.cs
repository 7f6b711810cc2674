/*
 * Supplies the configurator view for a device and routes graph changes back into it. OnShow builds
 * a product service, an equipment tag provider, an engine and a MainViewModel for the device. It
 * then stores that view model's UpdateHandler in a dictionary keyed by the view model. OnChange
 * looks the handler up to refresh both the engine and the view model, and OnHide drops the entry.
 */
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Base.Ui;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Data;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator;

internal class ConfiguratorModule : PluginDeviceModule
{
    public ConfiguratorModule(
        ITranslatorFactory translator,
        IResolver resolver,
        INavigationService servicesNavigationService
    )
    {
        _translator = translator;
        _resolver = resolver;
        _navigationService = servicesNavigationService;
    }

    public override string GetTitle(CultureInfo culture) => new ProgramText("ApplicationWizard.Configurator").Text;

    public override bool IsVisible(IReadOnlyDevice device)
    {
        return true;
    }

    /// <summary>
    /// The view model must be one returned by OnShow and not yet passed to OnHide, because the
    /// dictionary indexer throws KeyNotFoundException for an unknown key.
    /// </summary>
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        _updateHandlers[viewModel].UpdatedExternally();
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        _updateHandlers.Remove(viewModel);
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
    {
        // The handler is created first so it can be handed to the engine, but Activate links it to
        // the engine and view model only after the view model has been built from engine.Model.
        // Until then its update calls do nothing, because both fields are null and are reached
        // through ?. calls.
        var updateHandler = new UpdateHandler();
        var productService = new ProductService(_resolver);
        var equipmentTagProvider = new EquipmentTagProvider(_resolver);
        var engine = new Engine(productService, device, updateHandler, equipmentTagProvider);
        var viewModel = new MainViewModel(_translator, _resolver, _navigationService, device, engine.Model);
        _updateHandlers.Add(viewModel, updateHandler);
        updateHandler.Activate(engine, viewModel);
        return viewModel;
    }

    private readonly Dictionary<INotifyPropertyChanged, UpdateHandler> _updateHandlers = [];
    private readonly IResolver _resolver;
    private readonly ITranslatorFactory _translator;
    private readonly INavigationService _navigationService;

    private sealed class UpdateHandler : IUpdateHandler
    {
        private Engine? _engine;
        private MainViewModel? _viewModel;
        /// <summary>
        /// Set while an update runs, so a call to Updated or UpdatedExternally made during that
        /// update returns at once instead of recursing.
        /// </summary>
        private bool _updating;

        public void Activate(Engine engine, MainViewModel viewModel)
        {
            _engine = engine;
            _viewModel = viewModel;
        }

        /// <summary>
        /// Differs from Updated only in calling the engine's UpdatedExternally instead of Update;
        /// both then refresh the view model's pages.
        /// </summary>
        public void UpdatedExternally()
        {
            if (_updating)
            {
                return;
            }

            _updating = true;
            _engine?.UpdatedExternally();
            _viewModel?.Update();
            _updating = false;
        }

        public void Updated()
        {
            if (_updating)
            {
                return;
            }

            _updating = true;
            _engine?.Update();
            _viewModel?.Update();
            _updating = false;
        }
    }
}
