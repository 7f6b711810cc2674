/*
 * Edits the slaves of the AsInterface network that belongs to the AsiMaster article of a slot,
 * shown as a popup. Refresh builds one SlaveViewModel row per article number and accessory set,
 * with a counter, and keeps copies of those rows as a baseline. The chooser and remove commands
 * edit the rows. Any counter change refreshes command state and the warning about more than 31
 * slaves. Saving happens on Apply, on a confirmed close, or on Dispose when the popup did not
 * close normally. It compares the rows with the baseline: positive differences become repeated
 * article entries to add, and negative ones become matching graph articles to remove. It then runs
 * UpdateAsiSlavesCommand and reconfigures the master's parent device.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups;

/// <summary>
///     The slaves editor viewmodel.
/// </summary>
public class SlavesEditorViewModel : BasePopupViewModel
{
    #region Fields

    /// <summary>
    /// These are resource keys, resolved through ServiceHelper.LocaleText when the texts are shown.
    /// </summary>
    private const string SaveChangesMessage = "MDC.Popup.SlavesEditor.SaveChanges.Message";
    private const string SaveChangesTitle = "MDC.Popup.SlavesEditor.SaveChanges.Title";
    private const string NoMasterArticle = "MDC.Popup.SlavesEditor.NoMasterArticle";

    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;

    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;

    /// <summary>
    /// This is the first AsInterface network of the master article. While it is null,
    /// GetRedundantSlaves removes nothing.
    /// </summary>
    private Network _asiNetwork;
    private Project _currentProject;
    private string _errorText;
    /// <summary>
    /// This is the baseline of row copies taken at the end of Refresh. It becomes an empty list
    /// once a master is found, so a master without a network or without slaves compares against an
    /// empty baseline.
    /// </summary>
    private IEnumerable<SlaveViewModel> _initalSlaves;
    private Article _masterArticle;
    private Cyravex.Windows.Prism.Popup.BasePopupViewModel _popupArea;
    private ObservableCollection<SlaveViewModel> _slaves;
    /// <summary>
    /// This is the row handed to the slaves chooser. When it is non-null, the chooser result
    /// replaces this row instead of being merged into a matching one.
    /// </summary>
    private SlaveViewModel _slaveToChange;

    #endregion

    #region Constructor

    /// <inheritdoc />
    public SlavesEditorViewModel(ConfiguratorCore core, IDialogService dialogService, IPopupService popupService, ITextAppComponent textAppComponent,
        ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider, ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness,
        IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService,
        IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService,
        IDeviceFactoryService deviceFactoryService)
        : base(core, PopupTypes.SlaveEditor)
    {
        _dialogService = dialogService;
        // Listening to its own PopupClosed marks a regular close, so that Dispose does not save
        // the changes a second time.
        PopupClosed += OnSelfClosed;
        _popupService = popupService;
        _appSettings = appSettings;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _messenger = messenger;
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;
        _textAppComponent = textAppComponent;
        _localeAppComponent = localeAppComponent;
    }

    #endregion

    #region Commands

    /// <summary>
    ///     Gets or sets the abort command.
    /// </summary>
    public DelegateCommand AbortCommand { get; set; }

    /// <summary>
    ///     Gets or sets the apply changes command.
    /// </summary>
    public DelegateCommand ApplyChangesCommand { get; set; }

    /// <summary>
    ///     Gets or sets the go to net view command.
    /// </summary>
    public DelegateCommand GoToNetViewCommand { get; set; }

    /// <summary>
    ///     Gets or sets the open slaves chooser command.
    /// </summary>
    public Microsoft.Practices.Prism.Commands.DelegateCommand<SlaveViewModel> OpenSlavesChooserCommand { get; set; }

    /// <summary>
    ///     Gets or sets the remove slave command.
    /// </summary>
    public Microsoft.Practices.Prism.Commands.DelegateCommand<SlaveViewModel> RemoveSlaveCommand { get; set; }

    #endregion

    #region Properties

    /// <summary>
    ///     Gets a value indicating whether [closed normally].
    /// </summary>
    public bool ClosedNormally { get; private set; }

    /// <summary>
    ///     Gets or sets the error text.
    /// </summary>
    public string ErrorText
    {
        get => _errorText;
        set
        {
            _errorText = value;
            RaisePropertyChanged(nameof(ErrorText));
        }
    }

    /// <summary>
    ///     Gets or sets the popup area.
    /// </summary>
    public Cyravex.Windows.Prism.Popup.BasePopupViewModel PopupArea
    {
        get => _popupArea;
        set
        {
            // The equality guard avoids raising both PopupArea and ShowPopupArea when the value is
            // unchanged.
            if (Equals(value, _popupArea))
            {
                return;
            }

            _popupArea = value;
            RaisePropertyChanged(nameof(PopupArea));
            RaisePropertyChanged(nameof(ShowPopupArea));
        }
    }

    /// <summary>
    ///     Gets a value indicating whether [show error message].
    /// </summary>
    public bool ShowErrorMessage => Slaves.Sum(slave => slave.SlaveCounter) > 31;

    /// <summary>
    ///     Gets a value indicating whether [show popup area].
    /// </summary>
    public bool ShowPopupArea => PopupArea != null;

    /// <summary>
    ///     Gets the slaves.
    /// </summary>
    public ObservableCollection<SlaveViewModel> Slaves => _slaves ?? (_slaves = new ObservableCollection<SlaveViewModel>());

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// The handler is attached before the row is added, so later counter edits refresh commands and
    /// the over-31 warning. RemoveSlave detaches the handler again. A null row is ignored.
    /// </summary>
    private void AddSlave(SlaveViewModel slave)
    {
        if (slave == null)
        {
            return;
        }

        slave.SlaveCounterChanged += OnSlaveCounterChanged;
        Slaves.Add(slave);
    }

    /// <inheritdoc />
    public override void Dispose()
    {
        // If the popup goes away without Abort, Apply or a regular close, pending changes are
        // saved instead of lost. The same IsSlavesChanged test that enables the Apply button
        // decides whether there is anything to save.
        if (!ClosedNormally && OnApplyChangesCommandCanExecute())
        {
            OnApplyChangesCommandExecute();
        }

        base.Dispose();

        _initalSlaves = null;
        // Rows are disposed before the collection is cleared.
        Slaves.ForEach(slave => slave.Dispose());
        Slaves.Clear();

        ErrorText = null;
        _initalSlaves = null;
        PopupArea = null;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Compares each current row with the baseline row of the same article number and accessory
    /// set. New rows are written straight into the caller's slaveDelta list with their full counter
    /// as a positive delta. Changed rows come back as new rows that carry only the difference.
    /// </summary>
    private IEnumerable<SlaveViewModel> GetChangedSlaves(ICollection<SlaveViewModel> slaveDelta)
    {
        var slavesToUpdate = new List<SlaveViewModel>();
        foreach (var currentSlave in Slaves)
        {
            var initalSlave =
                _initalSlaves.FirstOrDefault(slave => slave.IsSameConfiguration(currentSlave.ArticleNumber, currentSlave.Accessories));

            // When no baseline row matches, the configuration is new, so its whole counter is the
            // amount to add.
            if (initalSlave == null)
            {
                slaveDelta.Add(currentSlave);

                continue;
            }

            // For example, a baseline of 3 and a current counter of 5 give +2, and a current
            // counter of 1 gives -2. Equal counters produce no delta row.
            var counterDelta = currentSlave.SlaveCounter - initalSlave.SlaveCounter;

            if (counterDelta == 0)
            {
                continue;
            }

            var slaveToUpdate = new SlaveViewModel(currentSlave.ArticleNumber, counterDelta, currentSlave.Accessories);
            slavesToUpdate.Add(slaveToUpdate);
        }

        return slavesToUpdate;
    }

    /// <summary>
    /// Baseline rows whose configuration no longer appears among the current rows become rows with
    /// the negated counter. For example, a baseline counter of 4 yields -4. ToList fixes the result
    /// before the rows are edited further.
    /// </summary>
    private IEnumerable<SlaveViewModel> GetEntirelyRemovedSlaves()
    {
        return _initalSlaves.Where(
                slaveViewModel => Slaves.All(item => !item.IsSameConfiguration(slaveViewModel.ArticleNumber, slaveViewModel.Accessories)))
            .Select(slaveViewModel => new SlaveViewModel(slaveViewModel.ArticleNumber, -slaveViewModel.SlaveCounter, slaveViewModel.Accessories))
            .ToList();
    }

    /// <summary>
    /// Keeps the rows whose counter passes the filter and expands each one into |counter| entries.
    /// For example, +3 yields three entries, and Enumerable.Repeat makes all three the same
    /// instance.
    /// </summary>
    private static IEnumerable<ArticleWithAccessories> GetMlfbs(IEnumerable<SlaveViewModel> articlesDeltas, Func<int, bool> filter)
    {
        var result = new List<ArticleWithAccessories>();

        foreach (var article in articlesDeltas.Where(slaveItem => filter.Invoke(slaveItem.SlaveCounter)))
        {
            result.AddRange(Enumerable.Repeat(new ArticleWithAccessories(article.ArticleNumber, article.Accessories), Math.Abs(article.SlaveCounter)));
        }

        return result;
    }

    /// <summary>
    /// Each negative delta is turned into concrete articles connected to the network. The code
    /// takes up to |counter| articles with the same number and accessories; for example, -2 with
    /// three matching articles removes the first two. If fewer articles match, fewer are removed.
    /// </summary>
    private IEnumerable<Article> GetRedundantArticles(IEnumerable<SlaveViewModel> redundantDeltas)
    {
        var networkInterfaces = NetworkHelper.GetConnectedArticles(ServiceHelper.SolutionGraph, _asiNetwork);
        var result = new List<Article>();

        foreach (var redundantDelta in redundantDeltas)
        {
            var currentCounter = Math.Abs(redundantDelta.SlaveCounter);
            var inGraphSlaves =
                networkInterfaces.Where(article => IsSameConfiguration(article, redundantDelta));

            result.AddRange(inGraphSlaves.Take(currentCounter));
        }

        return result;
    }

    private IEnumerable<Article> GetRedundantSlaves(IEnumerable<SlaveViewModel> articlesDeltas)
    {
        var redundant = articlesDeltas.Where(slave => slave.SlaveCounter < 0);

        // Only negative deltas are used here. Without a network there is nothing to look up, so
        // the result is empty.
        return _asiNetwork == null ? Enumerable.Empty<Article>() : GetRedundantArticles(redundant);
    }

    /// <summary>
    /// Fully removed configurations come first. GetChangedSlaves then appends brand-new rows into
    /// the same list, and finally its returned difference rows are added.
    /// </summary>
    private IEnumerable<SlaveViewModel> GetSlaveDeltas()
    {
        var slaves = new List<SlaveViewModel>();

        slaves.AddRange(GetEntirelyRemovedSlaves());
        slaves.AddRange(GetChangedSlaves(slaves));

        return slaves;
    }

    /// <summary>
    /// The article numbers must match. Then the direct sub-article numbers, each repeated by its
    /// ProposedOrderQuantity, are sorted and compared with the sorted accessory list. For example,
    /// sub-article X with quantity 2 matches accessories [X, X].
    /// </summary>
    private static bool IsSameConfiguration(Article article, SlaveViewModel slaveToRemove)
    {
        if (article.Mlfb != slaveToRemove.ArticleNumber)
        {
            return false;
        }

        return article.GetSubArticlesDirect<Article>(ServiceHelper.SolutionGraph).SelectMany(a => Enumerable.Repeat(a.Mlfb, a.ProposedOrderQuantity))
            .OrderBy(a => a)
            .SequenceEqual(slaveToRemove.Accessories.OrderBy(a => a));
    }

    /// <summary>
    /// Decides whether there is anything to save. The method also serves as the can-execute of
    /// Apply and as the trigger for the save prompt.
    /// </summary>
    private bool IsSlavesChanged()
    {
        // An empty or absent baseline counts as unchanged while every row has a counter of zero.
        // This also covers having no rows at all, because All is true on an empty sequence.
        if ((_initalSlaves == null || !_initalSlaves.Any()) && Slaves.All(item => item.SlaveCounter == 0))
        {
            return false;
        }

        // A different number of rows means at least one configuration was added or removed.
        if (_initalSlaves.Count() != Slaves.Count)
        {
            return true;
        }

        // Same row count: a row with a non-empty article number counts as changed when no baseline
        // row has the same configuration and the same counter. For example, a baseline of A×2
        // against a row of A×3 returns true.
        var notIncludedInInital = Slaves.Where(slave => !string.IsNullOrEmpty(slave.ArticleNumber))
            .Select(slave => _initalSlaves.FirstOrDefault(initSlave => initSlave.IsSameConfiguration(slave.ArticleNumber, slave.Accessories) && initSlave.SlaveCounter == slave.SlaveCounter)).Where(includedInInital => includedInInital == null);

        return notIncludedInInital.Any();
    }

    /// <summary>
    /// Puts the baseline row objects back into the collection and then closes. Because the rows now
    /// equal the baseline, the close path finds no change and shows no prompt.
    /// </summary>
    private void OnAbortCommandExecute()
    {
        // Restore Data
        ClosedNormally = true;
        Slaves.Clear();
        _initalSlaves.ForEach(slave => Slaves.Add(slave));
        // Execute returns a task here, and Wait blocks until the close has finished.
        ClosePopupCommand?.Execute(null).Wait();
    }

    private bool OnApplyChangesCommandCanExecute()
    {
        return IsSlavesChanged();
    }

    private void OnApplyChangesCommandExecute()
    {
        // This is set before saving, so a later Dispose does not save the same changes again.
        ClosedNormally = true;
        SaveSlaveChanges();

        ClosePopupCommand?.Execute(null).Wait();
    }
    
    /// <summary>
    /// When there are changes, the user is asked Yes/No. Yes saves and No discards them; either way
    /// the base close runs afterwards.
    /// </summary>
    internal override void OnClosePopupCommandExecute(object obj)
    {
        if (IsSlavesChanged())
        {
            var messageText = ((ITextProvider<string>)ServiceHelper.LocaleText).GetText(SaveChangesMessage);
            var titleText = ((ITextProvider<string>)ServiceHelper.LocaleText).GetText(SaveChangesTitle);
            var messageResult = _dialogService.ShowMessageBox(this, messageText, titleText, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (messageResult == MessageBoxResult.Yes)
            {
                SaveSlaveChanges();
            }
        }

        base.OnClosePopupCommandExecute(obj);
    }

    /// <summary>
    /// Availability is delegated to a fresh ShowNetworkConfiguratorCommand.
    /// </summary>
    private static bool OnGoToNetViewCommandCanExecute()
    {
        return new ShowNetworkConfiguratorCommand().CanExecute(null);
    }

    private void OnGoToNetViewCommandExecute()
    {
        // This popup is closed first, going through the save prompt, before the network
        // configurator is opened.
        ClosePopupCommand?.Execute(null).Wait();
        new ShowNetworkConfiguratorCommand().Execute("LogicalNetworkConfigurator");
    }

    private void OnMallConnectionChanged()
    {
        RefreshPrices();
    }

    private bool OnOpenSlavesChooserCommandCanExecute(SlaveViewModel slaveItem)
    {
        return true;
    }

    /// <summary>
    /// Passing a row replaces that row with the same counter. Passing null adds a new
    /// configuration, starting the chooser with no article number and a count of 1.
    /// </summary>
    private void OnOpenSlavesChooserCommandExecute(SlaveViewModel slaveItem)
    {
        _slaveToChange = slaveItem;
        var slavesChooser = new AsiSlaveChooserViewModel(
            Core.ProductService,
            _dialogService,
            _popupService,
            _textAppComponent,
            _localeAppComponent,
            _appSettings,
            _textProvider,
            _commercialService,
            _technicalCompareService,
            _messenger,
            _solutionGraph,
            _stateMachineClientBusiness,
            _groupService,
            _catalogInfosService,
            _accessoryTypeService,
            _statisticsService,
            _userSelectionService,
            _changeTrackingService,
            _waitingPopUpService,
            _deviceFactoryService,
            slaveItem?.ArticleNumber,
            slaveItem?.SlaveCounter ?? 1);
        // The result is read right after construction. A null result, or one without a main
        // article number, leaves the rows unchanged.
        UpdateSlaves(slavesChooser.Result);

        RefreshPrices();
        RefreshCommand();
    }

    private void OnPriceCallback(IEnumerable<CommercialData> commercialDatas)
    {
        foreach (var data in commercialDatas)
        {
            // Every row with the returned article number gets the formatted price. Data for
            // numbers that are no longer in the list matches no row and is ignored.
            Slaves.Where(slave => slave.ArticleNumber == data.Mlfb).ForEach(slave => { slave.SinglePrice = CurrencyHelper.GetDisplayedPrize(data.Currency, data.Price); });
        }
    }

    private bool OnRemoveSlaveCommandCanExecute(SlaveViewModel slave)
    {
        return slave != null;
    }

    private void OnRemoveSlaveCommandExecute(SlaveViewModel slave)
    {
        if (slave == null)
        {
            return;
        }

        RemoveSlave(slave);

        RefreshCommand();
    }

    private void OnSelfClosed(PopupTypes arg1, object arg2)
    {
        ClosedNormally = true;
    }

    /// <summary>
    /// Counter edits can change both IsSlavesChanged and the 31-slave total, so commands and the
    /// warning are refreshed.
    /// </summary>
    private void OnSlaveCounterChanged(SlaveViewModel slave)
    {
        RefreshCommand();

        RaisePropertyChanged(nameof(ShowErrorMessage));
    }

    /// <inheritdoc />
    public override void Refresh(object additionalInfos)
    {
        base.Refresh(additionalInfos);

        // Only a Slot argument loads slaves; any other value just runs the base refresh.
        if (!(additionalInfos is Slot slot))
        {
            return;
        }

        _currentProject = ServiceHelper.SolutionGraph.GetProject(slot);
        // The master is the first article of the slot in the AsiMaster group. If there is none, an
        // error text is set and the rows and baseline stay as they were.
        _masterArticle = slot.GetArticlesAll(ServiceHelper.SolutionGraph,
                article => ServiceHelper.GroupService.IsMemberOfGroup(article.Mlfb, "AsiMaster"))
            .FirstOrDefault();

        if (_masterArticle == null)
        {
            ErrorText = ((ITextProvider<string>)ServiceHelper.LocaleText).GetText(NoMasterArticle);

            return;
        }

        _initalSlaves = new List<SlaveViewModel>();
        _asiNetwork = _masterArticle.GetNetworks(ServiceHelper.SolutionGraph)
            .FirstOrDefault(network => network.NetworkType == "AsInterface");

        if (_asiNetwork == null)
        {
            return;
        }

        // Slave network interfaces are mapped to their articles, and Distinct keeps an article
        // with several interfaces from being counted twice.
        var slaves = NetworkHelper.GetSlaveNetworkInterfaces(ServiceHelper.SolutionGraph, _asiNetwork).Select(nInterface => NetworkHelper.GetArticleForNetworkInterface(ServiceHelper.SolutionGraph, nInterface)).Distinct()
            .ToList();

        if (!slaves.Any())
        {
            return;
        }

        // Rows are created in article-number order. Articles with the same number and accessory
        // set are merged into one row: three identical articles give a single row with a counter
        // of 3.
        foreach (var slave in slaves.OrderBy(article => article.Mlfb))
        {
            var accessories = slave.GetSubArticlesDirect<Article>(ServiceHelper.SolutionGraph).Select(a => a.Mlfb);
            var sameSlave = Slaves.FirstOrDefault(s => s.IsSameConfiguration(slave.Mlfb, accessories));
            if (sameSlave == null)
            {
                AddSlave(new SlaveViewModel(slave.Mlfb, 1, accessories));
            }
            else
            {
                sameSlave.SlaveCounter++;
            }
        }

        // The baseline holds new copies, so later counter edits on the rows do not alter it.
        _initalSlaves = Slaves.Select(slave => new SlaveViewModel(slave.ArticleNumber, slave.SlaveCounter, slave.Accessories)).ToList();

        RefreshCommand();
        RefreshPrices();
    }

    internal override void RefreshCommand()
    {
        base.RefreshCommand();
        GoToNetViewCommand?.RaiseCanExecuteChanged();
        ApplyChangesCommand?.RaiseCanExecuteChanged();
        OpenSlavesChooserCommand?.RaiseCanExecuteChanged();
        RemoveSlaveCommand?.RaiseCanExecuteChanged();
        AbortCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Prices are cleared first, so rows show no price while the request is pending or when the
    /// user is not a member.
    /// </summary>
    private void RefreshPrices()
    {
        Slaves.ForEach(slave => slave.SinglePrice = null);

        if (!ServiceHelper.CommercialService.IsMember())
        {
            return;
        }

        // Each article number is requested once, and OnPriceCallback spreads the result to all
        // rows with that number.
        var mlfbs = Slaves.Select(slave => slave.ArticleNumber).Distinct().ToList();
        ServiceHelper.CommercialService.GetCommercialDataAsync(mlfbs, OnPriceCallback);
    }

    internal override void RegistCommands()
    {
        base.RegistCommands();

        GoToNetViewCommand = new DelegateCommand(OnGoToNetViewCommandExecute, OnGoToNetViewCommandCanExecute);
        // Apply is enabled only while IsSlavesChanged reports a difference. Abort has no
        // can-execute and is always available.
        ApplyChangesCommand = new DelegateCommand(OnApplyChangesCommandExecute, OnApplyChangesCommandCanExecute);
        OpenSlavesChooserCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<SlaveViewModel>(OnOpenSlavesChooserCommandExecute, OnOpenSlavesChooserCommandCanExecute);
        RemoveSlaveCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<SlaveViewModel>(OnRemoveSlaveCommandExecute, OnRemoveSlaveCommandCanExecute);
        AbortCommand = new DelegateCommand(OnAbortCommandExecute);
    }

    internal override void RegistEvents()
    {
        base.RegistEvents();
        // This is detached again in UnregistEvents. While attached, a change in the mall
        // connection reloads prices.
        ServiceHelper.CommercialService.MallConnectionChanged += OnMallConnectionChanged;
    }

    private void RemoveSlave(SlaveViewModel slave)
    {
        if (slave == null)
        {
            return;
        }

        // The handler is detached and the row disposed before it leaves the collection, so a
        // removed row no longer triggers command refreshes.
        slave.SlaveCounterChanged -= OnSlaveCounterChanged;
        slave.Dispose();
        Slaves.Remove(slave);
    }

    /// <summary>
    /// If there is no delta, nothing is saved. Otherwise one UpdateAsiSlavesCommand carries all
    /// additions and removals for the current project and master.
    /// </summary>
    private void SaveSlaveChanges()
    {
        var deltaArticles = GetSlaveDeltas().ToList();

        if (!deltaArticles.Any())
        {
            return;
        }

        // SlavesToAdd uses only positive deltas, expanded per unit. SlavesToRemove maps negative
        // deltas to existing graph articles.
        var command = new UpdateAsiSlavesCommand
        {
            TargetProject = _currentProject,
            MasterArticle = _masterArticle,
            SlavesToAdd = GetMlfbs(deltaArticles, counter => counter > 0),
            SlavesToRemove = GetRedundantSlaves(deltaArticles)
        };

        command.Execute(null);

        // After the update, the Device that contains the master is reconfigured; a master without
        // a parent Device skips this step.
        var device = ServiceHelper.SolutionGraph.GetParent<Device>(_masterArticle);

        if (device == null)
        {
            return;
        }

        new ConfigureDeviceCommand {Device = device}.Execute(null);
    }

    internal override void UnregistCommands()
    {
        base.UnregistCommands();

        GoToNetViewCommand = null;
        ApplyChangesCommand = null;
        OpenSlavesChooserCommand = null;
        RemoveSlaveCommand = null;
        AbortCommand = null;
    }

    internal override void UnregistEvents()
    {
        base.UnregistEvents();
        ServiceHelper.CommercialService.MallConnectionChanged -= OnMallConnectionChanged;
    }

    /// <summary>
    /// A result without a main article number changes nothing. Accessories are taken from the
    /// chooser result as they are.
    /// </summary>
    private void UpdateSlaves(ArticleChooserResult slaveChooserResult)
    {
        var slaveMlfb = slaveChooserResult?.MainArticleMlfb;

        if (slaveMlfb == null)
        {
            return;
        }

        var accessories = slaveChooserResult.AccessoryMlfbs;

        if (_slaveToChange != null)
        {
            // The replacement keeps the old counter. It is added before the old row is taken out
            // of the collection.
            AddSlave(new SlaveViewModel(slaveMlfb, _slaveToChange.SlaveCounter, accessories));
            Slaves.Remove(_slaveToChange);
        }
        else
        {
            // For an addition, a row with the same number and accessories absorbs the chooser's
            // Multiplier instead of creating a duplicate. For example, an existing 2 plus a
            // multiplier of 3 gives 5.
            var sameSlave = Slaves.FirstOrDefault(slave => slave.IsSameConfiguration(slaveMlfb, accessories));

            if (sameSlave == null)
            {
                AddSlave(new SlaveViewModel(slaveMlfb, slaveChooserResult.Multiplier, accessories));
            }
            else
            {
                sameSlave.SlaveCounter += slaveChooserResult.Multiplier;
            }

        }

        // The collection notification and Apply's can-execute are raised so the view reflects the
        // new rows.
        RaisePropertyChanged(nameof(Slaves));
        ApplyChangesCommand?.RaiseCanExecuteChanged();
    }

    #endregion
}
