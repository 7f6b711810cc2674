/*
 * Shows the properties of the article picked in the configurator. When the core reports a new slot
 * or rack selection, the view model cancels any pending load, takes the first selected item and
 * passes it to Refresh. Refresh skips non-articles and pseudo-articles, builds a read-only
 * configuration option area for the current device, fills a localized details line at once and
 * computes the filtered property grid on a background task. The grid result is applied in a
 * continuation on the core's scheduler and is dropped if a newer selection has cancelled it.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Base.Tasks;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator;

/// <summary>
///     Containsp property grid infos for articles.
/// </summary>
public class ArticlePropertiesViewModel : DetailsViewModelBase
{
    #region Constants

    /// <summary>
    ///     The client's subapp module id
    /// </summary>
    public const string SubAppModuleId = "MDC.DD.Properties";

    /// <summary>
    /// Locale text key whose text is the composite format for ArticleDetails, with the article
    /// description as {0} and the slot name as {1}.
    /// </summary>
    private const string MdcMpArticleDetailsProperties = "MDC.MP.ArticleDetailsProperties";

    #endregion

    #region Fields

    private string? _articleDetails;
    private PropertyGridKeyValueContainerNotificationObject? _articleProperties;
    /// <summary>
    /// Holds only the source of the most recent load; each new load replaces it, and selection
    /// handlers cancel it before starting another.
    /// </summary>
    private CancellationTokenSource? _cancellationSource;
    private IConfigurationOptionArea? _configurationOptionArea;
    private ConfiguratorCore? _core;

    #endregion

    #region Construktor (max. 48 Zeilen)

    /// <summary>
    /// _core must be assigned before RegistEvents, because RegistEvents returns early without
    /// subscribing when _core is null.
    /// </summary>
    public ArticlePropertiesViewModel(ConfiguratorCore core) : base(SubAppModuleId)
    {
        _core = core;

        RegistCommands();
        RegistEvents();
    }

    #endregion

    #region Properties (max. 48 Zeilen)

    public string? ArticleDetails
    {
        get => _articleDetails;
        set
        {
            // Skips the change notification when the text is unchanged.
            if (value == _articleDetails)
                return;

            _articleDetails = value;
            RaisePropertyChanged(nameof(ArticleDetails));
        }
    }


    public PropertyGridKeyValueContainerNotificationObject? ArticleProperties
    {
        get => _articleProperties;
        set
        {
            // Unlike the other setters, this one always raises the notification, even when the
            // same container or null is set again.
            _articleProperties = value;
            RaisePropertyChanged(nameof(ArticleProperties));
        }
    }

    public IConfigurationOptionArea? ConfigurationOptionArea
    {
        get => _configurationOptionArea;
        set
        {
            if (Equals(value, _configurationOptionArea))
                return;

            _configurationOptionArea = value;
            RaisePropertyChanged(nameof(ConfigurationOptionArea));
        }
    }

    public string? ModuleDescription { get; set; }

    #endregion


    #region 'Commands' Properties

    /// <summary>
    ///     'PropertiesChangedCommand' property provides an instance of the <see cref="DelegateCommand" />.
    /// </summary>
    public DelegateCommand? PropertiesChangedCommand { get; private set; }

    #endregion


    #region Methods (max. 48 Zeilen)

    private void CreateConfigurationOptionArea(Article selectedArticle)
    {
        // Devices without a ConfigurationControl property get no option area, and any area built
        // earlier is left as it was.
        var configurationControlProperty = _core.CurrentDevice.GetProperty("ConfigurationControl");
        if (configurationControlProperty == null)
            return;

        // The flag picks the option type: true gives ArticleProperties, false gives
        // ArticleConfigurationDataPopup. Options are always built as not editable.
        var configurationControlValue = _core.CurrentDevice.GetBooleanProperty("ConfigurationControl");
        var configurationOptionMetaInfo = new ConfigurationOptionsMetaInfo(ServiceHelper.LocaleText,
            ServiceHelper.SolutionGraph, ServiceHelper.ChangeTracking, areConfigOptionsEditable: false, ServiceHelper.ProductService)
        {
            ConfigurationOptionType =
                configurationControlValue
                    ? ConfigurationOptionType.ArticleProperties
                    : ConfigurationOptionType.ArticleConfigurationDataPopup,
            CurrentDevice = _core.CurrentDevice,
            SelectedArticle = selectedArticle
        };

        ConfigurationOptionArea = ConfigurationOptionFactory.GetConfigurationOptionArea(configurationOptionMetaInfo);

        // The popup event is wired so the area can open the full-size configuration option editor
        // through OnConfigurationPopupPerformed.
        if (ConfigurationOptionArea != null)
            ConfigurationOptionArea.ConfigurationPopupPerformed += OnConfigurationPopupPerformed;
    }

    private PropertyGridKeyValueContainer? DefineArticleProperties(Article? article)
    {
        // Returns null for a missing article, for one not present in the solution graph, or once
        // the core has been cleared.
        if (null == article || !ServiceHelper.SolutionGraph.ExistsIdentifiable(article) || _core == null)
            return null;

        // The filter is chosen by the device type id; when no filter exists for that type, the
        // result is null and the grid is later cleared.
        var filter = ArticlePropertyFilterFactory.GetArticlePropertyFilter(_core.CurrentDevice.DeviceTypeId);

        return filter?.GetFilteredPropertyItems(article, ServiceHelper.SolutionGraph, ServiceHelper.ProductService,
            ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());
    }

    private void DefineArticlePropertiesAsync(Article? article)
    {
        if (null == article)
            return;

        // Each load gets a fresh token. Cancelling does not stop DefineArticleProperties on the
        // background task; it only makes the continuation discard the result.
        _cancellationSource = new CancellationTokenSource();
        var cancellationToken = _cancellationSource.Token;

        // The details text is set at once, before the slower property lookup starts.
        RefreshArticleDetails(article);

        Task.Factory.StartNew(() => DefineArticleProperties(article))
            .ContinueWith(taskResult =>
            {
                // The token is checked again before each step below so that a selection change
                // during the work leaves the newer selection's state untouched.
                if (cancellationToken.IsCancellationRequested)
                    return;

                // A missing result, a cleared core or a result without grid items clears the grid
                // instead of showing stale properties.
                if (taskResult?.Result == null || _core == null || taskResult.Result.PropertyGridItems == null)
                {
                    ArticleProperties = null;
                    return;
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                var currentPropertyKeyValueContainer = new PropertyGridKeyValueContainerNotificationObject
                {
                    KeyValueContainer = taskResult.Result.KeyValueContainer,
                    PropertyGridItems = taskResult.Result.PropertyGridItems.Select(PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem)
                };

                if (cancellationToken.IsCancellationRequested)
                    return;

                ArticleProperties = currentPropertyKeyValueContainer;
            }, _core.CurrentScheduler)
            .ExceptionHandler(this);
    }

    public override void Dispose()
    {
        base.Dispose();

        // Clearing the core makes later core-dependent calls such as DefineArticleProperties and
        // UnregistEvents return early.
        _core = null;
        ArticleProperties = null;

        // Detaching the handler stops the option area from calling back into this disposed view
        // model.
        if (ConfigurationOptionArea != null)
            ConfigurationOptionArea.ConfigurationPopupPerformed -= OnConfigurationPopupPerformed;
    }

    private static bool IsPseudoArticle(Article article)
    {
        // Articles in the PseudoArticle group are excluded from both the details and the property
        // grid.
        return ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle");
    }

    private void OnConfigurationPopupPerformed()
    {
        ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.ConfigurationOptionEditor, PopupAreas.Full, null);
    }

    private void OnPropertiesChangedCommandExecute()
    {
        if (_core == null)
            return;

        // Running the properties-changed command only clears the core's CanSelectNextSlot flag.
        _core.CanSelectNextSlot = false;
    }

    private void OnSelectedRacksChanged(IEnumerable<Rack>? racks)
    {
        // Any pending load is cancelled first, even when the new selection turns out to be empty.
        _cancellationSource?.Cancel();

        // Only the first selected rack is shown; with no rack selected, the current properties
        // stay as they are.
        var selectedRack = racks?.FirstOrDefault();
        if (null == selectedRack)
            return;

        Refresh(selectedRack);
    }

    private void OnSelectedSlotsChanged(IEnumerable<Slot>? slots)
    {
        _cancellationSource?.Cancel();

        var selectedSlot = slots?.FirstOrDefault();
        var selectedModule = selectedSlot?.PluggedModule(ServiceHelper.SolutionGraph);

        // An empty slot or a pseudo module clears the grid, while ArticleDetails keeps its
        // previous text.
        if (null == selectedModule || IsPseudoArticle(selectedModule))
        {
            ArticleProperties = null;
            return;
        }

        Refresh(selectedModule);
    }


    public override void Refresh(object? additionalInfos)
    {
        base.Refresh(additionalInfos);

        // The base refresh always runs; only a non-pseudo Article goes on to load options and
        // properties.
        if (additionalInfos is not Article article || IsPseudoArticle(article))
            return;

        CreateConfigurationOptionArea(article);

        if (_core == null)
            return;

        DefineArticlePropertiesAsync(article);
    }

    private void RefreshArticleDetails(Article article)
    {
        try
        {
            if (null == article)
            {
                ArticleDetails = null;
                return;
            }

            var articleDetailsFormat = ServiceHelper.LocaleText.GetText(MdcMpArticleDetailsProperties);

            string articleDescription =
                ServiceHelper.ProductService.GetArticleText(article.Mlfb, ServiceHelper.CultureService.CurrentCulture);
            Slot? articleSlot = article.GetSlotIncoming(ServiceHelper.SolutionGraph);
            // A dash stands in for the slot name when the article has no incoming slot. For
            // example, an article plugged into a slot named "S2" gives {1} = "S2".
            string deviceType = articleSlot == null ? "-" : articleSlot.Name;

            ArticleDetails = string.Format(articleDetailsFormat, articleDescription, deviceType);
        }
        catch (Exception e)
        {
            // Failures are only logged as warnings, and ArticleDetails keeps its previous value.
            GLog.Warning(this, e);
        }
    }

    internal sealed override void RegistCommands()
    {
        base.RegistCommands();

        PropertiesChangedCommand = new DelegateCommand(OnPropertiesChangedCommandExecute);
    }

    internal sealed override void RegistEvents()
    {
        base.RegistEvents();

        if (_core == null)
            return;

        // Both selection events route into Refresh, and each handler cancels the pending load
        // first.
        _core.SelectedSlotChanged += OnSelectedSlotsChanged;
        _core.SelectedRackChanged += OnSelectedRacksChanged;
    }

    internal override void UnregistCommands()
    {
        base.UnregistCommands();

        PropertiesChangedCommand = null;
    }

    internal override void UnregistEvents()
    {
        base.UnregistEvents();

        if (_core == null)
            return;

        // The same handler instances are removed, so this must run while _core is still set.
        _core.SelectedSlotChanged -= OnSelectedSlotsChanged;
        _core.SelectedRackChanged -= OnSelectedRacksChanged;
    }

    #endregion
}
