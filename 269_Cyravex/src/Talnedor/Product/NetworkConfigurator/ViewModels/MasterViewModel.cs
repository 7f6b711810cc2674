/*
 * Builds and owns the four sub-view-models of a network configurator screen: device chooser,
 * configurator drawing, layer manager and additional information. All four share the one
 * ConfiguratorCore that the service locator returns. Refresh stamps this module's configurator
 * type on that core, disposes any existing areas through Reset and then creates fresh ones;
 * Dispose ends with the same Reset. The class also serves as a graphic presenter: it lists device
 * graphics from the configurator area, redraws its components and exports the configurator view as
 * an image, either directly or through a callback, logging any export failure.
 */
using System;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.ConfiguratorLayer;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.DeviceChooser;
using Cyravex.Talnedor.Product.NetworkConfigurator.Views;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Windows;
using Cyravex.Windows.Controls.Image;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels;

/// <summary>
/// Every area property raises PropertyChanged on each assignment, including assignments to null, so
/// bound views follow both creation and teardown.
/// </summary>
public class MasterViewModel : ModuleViewModelBase, IGraphicPresenterArea
{
    private readonly Cyravex.Base.Windows.Prism.Dialogs.IDialogService _dialogService;
    private readonly IPopupService _popupService;

    #region Members

    private readonly ConfiguratorTypes _configuratorType;
    private readonly ConfiguratorCore _configuratorCore;

    private AdditionalInformationViewModel _additionalInformationArea;
    private ChooserMainViewModel _chooserMainViewModel;
    private ConfiguratorViewModel _configuratorViewArea;
    private LayerManagerViewModel _layerManagerArea;

    #endregion Members

    #region Constructors

    /// <summary>
    /// The constructor creates no areas, so all four area properties stay null until Refresh runs.
    /// </summary>
    public MasterViewModel(Cyravex.Base.Windows.Prism.Dialogs.IDialogService dialogService, ConfiguratorTypes configuratorType,
        string moduleNameId) : base(moduleNameId, null, null)
    {
        _dialogService = dialogService;
        _configuratorType = configuratorType;
        _configuratorCore = ServiceLocator.Current.GetInstance<ConfiguratorCore>();
        _popupService = ServiceLocator.Current.GetInstance<IPopupService>();
    }

    #endregion Constructors

    #region Properties

    public AdditionalInformationViewModel AdditionalInformationArea
    {
        get
        {
            return _additionalInformationArea;
        }
        set
        {
            _additionalInformationArea = value;
            RaisePropertyChanged(nameof(AdditionalInformationArea));
        }
    }
    public ChooserMainViewModel ChooserMainArea
    {
        get
        {
            return _chooserMainViewModel;
        }
        set
        {
            _chooserMainViewModel = value;
            RaisePropertyChanged(nameof(ChooserMainArea));
        }
    }
    public ConfiguratorViewModel ConfiguratorViewArea
    {
        get
        {
            return _configuratorViewArea;
        }
        set
        {
            _configuratorViewArea = value;
            RaisePropertyChanged(nameof(ConfiguratorViewArea));
        }
    }
    public LayerManagerViewModel LayerManagerArea
    {
        get
        {
            return _layerManagerArea;
        }
        set
        {
            _layerManagerArea = value;
            RaisePropertyChanged(nameof(LayerManagerArea));
        }
    }

    #endregion Properties

    #region Methods

    private void CreateNetworkingViewerAreas()
    {
        // Set first, so the shared core already carries this module's type when each new area
        // receives it in its constructor.
        _configuratorCore.CurrentConfiguratorType = _configuratorType;

        ChooserMainArea = new ChooserMainViewModel(_configuratorCore);
        ConfiguratorViewArea = new ConfiguratorViewModel(_configuratorCore, _dialogService, _popupService);
        LayerManagerArea = new LayerManagerViewModel(_configuratorCore);
        AdditionalInformationArea = new AdditionalInformationViewModel(_configuratorCore);
    }
    #endregion Methods

    #region Overridden Methods

    public override void Refresh()
    {
        base.Refresh();

        // Disposing the previous areas before building new ones keeps a second Refresh from
        // leaving the old view-models alive beside the new ones.
        Reset();

        CreateNetworkingViewerAreas();
    }
    public override void Reset()
    {
        base.Reset();

        // The null-conditional calls let Reset run before any Refresh, or twice in a row (for
        // example Reset followed by Dispose), without failing. Each area is disposed before its
        // property is cleared.
        ChooserMainArea?.Dispose();
        ChooserMainArea = null;

        LayerManagerArea?.Dispose();
        LayerManagerArea = null;

        AdditionalInformationArea?.Dispose();
        AdditionalInformationArea = null;

        ConfiguratorViewArea?.Dispose();
        ConfiguratorViewArea = null;
    }
    public override void Dispose()
    {
        base.Dispose();

        // Dispose ends with Reset, so the owned areas are disposed and unbound even if the base
        // class does not touch them.
        Reset();
    }

    #endregion Overridden Methods

    #region Implementation of IGraphicPresenterArea

    public string GraphicId { get; private set; }
    /// <summary>
    /// Always null, so both export methods pass a null image id to the export helper.
    /// </summary>
    public string ImageId { get => null; }
    public bool HasImage { get; set; }
    public Tuple<double, double> AreaPosition { get; private set; }
    public Tuple<double, double> AreaSize { get; private set; }
    public RenderedGraphicProperties GraphicProperties { get; private set; }
    public bool IsEmptyGraphic { get; private set; }
    public System.Collections.ObjectModel.ObservableCollection<IGraphicPresenterArea> SubImageAreas { get; private set; }
    public System.Collections.Generic.IEnumerable<IGraphicPresenterArea> ActionFields { get; private set; }

    /// <summary>
    /// The network drawing shows many objects, not one, so the master has no identifiable of its own.
    /// </summary>
    public IIdentifiable<string> GetIdentifiable() => null;

    /// <summary>
    /// The graphics of the devices drawn in the configurator area (none while no area exists).
    /// </summary>
    public System.Collections.Generic.IEnumerable<IGraphicPresenterArea> GetNetworkComponents()
    {
        // When no configurator area exists, the ?. chain yields null and ?? returns an empty
        // sequence. Otherwise only DeviceViewModel components are kept, and those without a
        // presenter are dropped. For example, three components made up of two devices, one of
        // which has a null GraphicPresenter, give a list of one. ToList returns a snapshot, so
        // later changes to NetworkComponents do not alter it.
        return ConfiguratorViewArea?.NetworkComponents
                   .OfType<Configurator.DeviceViewModel>()
                   .Select(device => device.GraphicPresenter)
                   .Where(graphicPresenter => graphicPresenter != null)
                   .ToList()
               ?? Enumerable.Empty<IGraphicPresenterArea>();
    }

    /// <summary>
    /// Redraws every component of the configurator area from its model.
    /// </summary>
    public void RefreshPresenter()
    {
        // Before Refresh or after Reset there is no area, and this method does nothing.
        if (ConfiguratorViewArea == null)
        {
            return;
        }

        // The loop runs over a copy, so a change to NetworkComponents during a component's Refresh
        // does not break the enumeration.
        foreach (var component in ConfiguratorViewArea.NetworkComponents.ToList())
        {
            component.Refresh();
        }
    }

    #endregion Implementation of IGraphicPresenterArea

    #region Implementation of IGraphicPresenter

    public object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ExportWithHeader, double resolution = 96)
    {
        try
        {
            // The same option set is built in ExportImageAsync. Only the encoder, format and
            // resolution come from the caller, and the render mode is fixed to Immediate.
            var exportOptions = new GraphicExportOptions
            {
                Encoder = imageEncoder,
                Format = outputFormat,
                Resolution = resolution,
                RenderMode = RenderModes.Immediate
            };

            // Renders the configurator area through NetworkConfigurationView. If
            // ConfiguratorViewArea is null, it is passed to the helper as null.
            return GraphicExportHelper.GetExportImage<NetworkConfigurationView>(ConfiguratorViewArea, ImageId, exportOptions);
        }
        catch (Exception exception)
        {
            // A failure is logged as an error and returned as null instead of thrown, so callers
            // must check the result for null.
            this.Error(new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", exception));
            return null;
        }
    }

    public void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ExportWithHeader, double resolution = 96)
    {
        try
        {
            var exportOptions = new GraphicExportOptions
            {
                Encoder = imageEncoder,
                Format = outputFormat,
                Resolution = resolution,
                RenderMode = RenderModes.Immediate
            };

            // The result reaches the caller only through exportCompletedCallBack. The catch below
            // sees only exceptions thrown while this call starts the export.
            GraphicExportHelper.GetExportImageAsync<NetworkConfigurationView>(ConfiguratorViewArea, ImageId,
                exportCompletedCallBack, exportOptions);
        }
        catch (Exception exception)
        {
            this.Error(new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", exception));
        }
    }

    #endregion Implementation of IGraphicPresenter
}
