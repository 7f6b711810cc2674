/*
 * Builds the accessories page for one load feeder: from a device's group it resolves the feeder,
 * as IEC first and UL otherwise, and turns its protection, limiter, contactor and overload devices
 * into read-only article views. It also gives each accessory kind one of three states: an
 * existing-article view, an "add" placeholder bound to AddAccessoryCommand, or null. Add and
 * remove actions change the device graph through one accessory creator per kind, each run inside a
 * plugin delegate command. They then rebuild the affected views in dependency order, because the
 * bus bar adapter and mounting kit views decide whether other accessories can be added or removed.
 * Initialize must run first, and the graph change listener rebuilds everything after each change.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels;

/// <summary>
/// View model for the accessories configuration page; it listens for graph changes so the views
/// follow edits made here or elsewhere.
/// </summary>
public class AccessoriesConfigureViewModel : ConfigPageViewModel, IChangeTrackingListener
{
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

    private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

    private readonly IPluginPopupService m_PopupService;

    private readonly INavigationService m_NavigationService;

    private readonly ICpdStatistics m_Statistics;

    private readonly ITextProvider m_TextProvider;

    private readonly IPluginCommandFactory m_PluginCommandFactory;

    /// <summary>
    /// Bundle of all accessory creators; Setup uses its All list to decide whether any accessory is
    /// possible, and the constructor copies the individual creators into the fields below.
    /// </summary>
    private readonly IAccessoriesCreators m_AccessoriesCreators;

    private readonly IAccessoryCreator m_LinkModuleCreator;

    private readonly IAccessoryCreator m_MountingKitCreator;

    private readonly IAccessoryCreator m_WiringKitCreator;

    private readonly IAccessoryCreator m_StandaloneSupportCreator;

    private readonly IAccessoryCreator m_TerminalBlockCreator;

    private readonly IAccessoryCreator m_BusBarAdapterCreator;

    private readonly IAccessoryCreator m_FuseHolderCreator;

    /// <summary>
    /// Group of the load feeder being configured, set by Initialize; all article lookups and
    /// navigation start from it.
    /// </summary>
    private IReadOnlyGroup? m_LoadFeederGroup;

    /// <summary>
    /// Common wrapper over the IEC or UL feeder found in m_LoadFeederGroup; Setup replaces it, and
    /// every creator call and Is*Possible property reads it.
    /// </summary>
    private IFeederCommon m_Feeder;

    private ArticleBaseViewModel? m_Limiter;

    private ArticleBaseViewModel? m_Protector;

    private IReadOnlyList<ArticleBaseViewModel>? m_Contactors;

    private ArticleBaseViewModel? m_OverloadRelay;

    private ArticleBaseViewModel? m_LinkModule;

    private ArticleBaseViewModel? m_MountingKit;

    private ArticleBaseViewModel? m_WiringKit;

    private ArticleBaseViewModel? m_StandaloneSupport;

    private bool m_HasLimiter;

    private bool m_HasOverloadRelay;

    private bool m_HasMultipleContactors;

    private bool m_HasThreeContactors;

    private string? m_AccessoriesMessage;

    private bool m_IsReversingStarter;

    private bool m_ShowMountingKitNote;

    private ArticleBaseViewModel? m_TerminalBlock;

    private ArticleBaseViewModel? m_BusBarAdapter;

    private ArticleBaseViewModel? m_FuseHolder;

    public ArticleBaseViewModel? Limiter
    {
        get
        {
            return m_Limiter;
        }
        set
        {
            SetAndNotify(ref m_Limiter, value, "Limiter");
        }
    }

    public ArticleBaseViewModel? Protector
    {
        get
        {
            return m_Protector;
        }
        set
        {
            SetAndNotify(ref m_Protector, value, "Protector");
        }
    }

    public ArticleBaseViewModel? FuseHolder
    {
        get
        {
            return m_FuseHolder;
        }
        set
        {
            SetAndNotify(ref m_FuseHolder, value, "FuseHolder");
        }
    }

    public IReadOnlyList<ArticleBaseViewModel>? Contactors
    {
        get
        {
            return m_Contactors;
        }
        set
        {
            SetAndNotify(ref m_Contactors, value, "Contactors");
        }
    }

    public ArticleBaseViewModel? TerminalBlock
    {
        get
        {
            return m_TerminalBlock;
        }
        set
        {
            SetAndNotify(ref m_TerminalBlock, value, "TerminalBlock");
        }
    }

    public ArticleBaseViewModel? LinkModule
    {
        get
        {
            return m_LinkModule;
        }
        set
        {
            SetAndNotify(ref m_LinkModule, value, "LinkModule");
        }
    }

    public ArticleBaseViewModel? MountingKit
    {
        get
        {
            return m_MountingKit;
        }
        set
        {
            SetAndNotify(ref m_MountingKit, value, "MountingKit");
        }
    }

    public ArticleBaseViewModel? WiringKit
    {
        get
        {
            return m_WiringKit;
        }
        set
        {
            SetAndNotify(ref m_WiringKit, value, "WiringKit");
        }
    }

    public ArticleBaseViewModel? StandaloneSupport
    {
        get
        {
            return m_StandaloneSupport;
        }
        set
        {
            SetAndNotify(ref m_StandaloneSupport, value, "StandaloneSupport");
        }
    }

    public ArticleBaseViewModel? OverLoadRelay
    {
        get
        {
            return m_OverloadRelay;
        }
        set
        {
            SetAndNotify(ref m_OverloadRelay, value, "OverLoadRelay");
        }
    }

    public ArticleBaseViewModel? BusBarAdapter
    {
        get
        {
            return m_BusBarAdapter;
        }
        set
        {
            SetAndNotify(ref m_BusBarAdapter, value, "BusBarAdapter");
        }
    }

    public bool HasLimiter
    {
        get
        {
            return m_HasLimiter;
        }
        set
        {
            SetAndNotify(ref m_HasLimiter, value, "HasLimiter");
        }
    }

    public bool HasOverloadRelay
    {
        get
        {
            return m_HasOverloadRelay;
        }
        set
        {
            SetAndNotify(ref m_HasOverloadRelay, value, "HasOverloadRelay");
        }
    }

    /// <summary>
    /// The Is*Possible properties are computed on each read from the current feeder and raise no
    /// change events, so OnChange raises them by name after rebuilding.
    /// </summary>
    public bool IsLinkModulePossible => m_LinkModuleCreator.AreAccessoriesPossible(m_Feeder);

    public bool IsMountingKitPossible => m_MountingKitCreator.AreAccessoriesPossible(m_Feeder);

    public bool IsLinkModuleWithoutMountingKitPossible => m_LinkModuleCreator.AreAccessoriesPossible(m_Feeder);

    public bool IsWiringKitPossible => m_WiringKitCreator.AreAccessoriesPossible(m_Feeder);

    public bool IsStandaloneSupportPossible => m_StandaloneSupportCreator.AreAccessoriesPossible(m_Feeder);

    public bool IsTerminalBlockPossible => m_TerminalBlockCreator.AreAccessoriesPossible(m_Feeder);

    public bool IsBusBarAdapterPossible => m_BusBarAdapterCreator.AreAccessoriesPossible(m_Feeder);

    public bool IsFuseHolderPossible => m_FuseHolderCreator.AreAccessoriesPossible(m_Feeder);

    public bool HasMultipleContactors
    {
        get
        {
            return m_HasMultipleContactors;
        }
        set
        {
            SetAndNotify(ref m_HasMultipleContactors, value, "HasMultipleContactors");
        }
    }

    public bool IsReversingStarter
    {
        get
        {
            return m_IsReversingStarter;
        }
        set
        {
            SetAndNotify(ref m_IsReversingStarter, value, "IsReversingStarter");
        }
    }

    public bool HasThreeContactors
    {
        get
        {
            return m_HasThreeContactors;
        }
        set
        {
            SetAndNotify(ref m_HasThreeContactors, value, "HasThreeContactors");
        }
    }

    /// <summary>
    /// Holds a text key rather than display text; Setup sets it to "NoAccessoriesForCombination" or
    /// null.
    /// </summary>
    public string? AccessoriesMessage
    {
        get
        {
            return m_AccessoriesMessage;
        }
        set
        {
            SetAndNotify(ref m_AccessoriesMessage, value, "AccessoriesMessage");
            // HasAccessoriesMessage is derived from this value and has no setter of its own, so
            // its change notice is raised here.
            OnPropertyChanged("HasAccessoriesMessage");
        }
    }

    public bool HasAccessoriesMessage => !string.IsNullOrEmpty(AccessoriesMessage);

    public ICommand AddAccessoryCommand { get; set; }

    public ICommand RemoveAccessoryCommand { get; set; }

    public ICommand NavigateToLoadCommand { get; set; }

    public ICommand NavigateToAssociatedFeederCommand { get; }

    public ICommand NavigateToInfeedCommand { get; }

    public string InstallationGuidelinesNote { get; }

    public string InstallationGuidelinesLink { get; }

    public string? MountingKitNote { get; set; }

    public bool ShowMountingKitNote
    {
        get
        {
            return m_ShowMountingKitNote;
        }
        set
        {
            SetAndNotify(ref m_ShowMountingKitNote, value, "ShowMountingKitNote");
        }
    }

    /// <summary>
    /// Dependencies are injected, and only accessoriesCreators and textProvider are checked for
    /// null. The base call runs before those checks, so the null-conditional passes a null culture
    /// instead of failing there, and the check below then throws.
    /// </summary>
    public AccessoriesConfigureViewModel(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl, IPluginPopupService popupService, IPersistentStorage sessionStorage, INavigationService navigationService, ICpdStatistics statistics, ITextProvider textProvider, IPluginCommandFactory pluginCommandFactory, IAccessoriesCreators accessoriesCreators)
        : base(textProvider?.GetCurrentCulture(), sessionStorage)
    {
        ArgumentNullException.ThrowIfNull(accessoriesCreators, "accessoriesCreators");
        ArgumentNullException.ThrowIfNull(textProvider, "textProvider");
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
        m_PopupService = popupService;
        m_NavigationService = navigationService;
        m_Statistics = statistics;
        m_TextProvider = textProvider;
        m_PluginCommandFactory = pluginCommandFactory;
        m_AccessoriesCreators = accessoriesCreators;
        // Each accessory kind gets its own creator field so the add, remove and view-building
        // methods can pass the right one to CreateAccessories or DeleteAccessories.
        m_LinkModuleCreator = accessoriesCreators.LinkModuleCreator;
        m_MountingKitCreator = accessoriesCreators.MountingKitCreator;
        m_WiringKitCreator = accessoriesCreators.WiringKitCreator;
        m_StandaloneSupportCreator = accessoriesCreators.StandaloneSupportCreator;
        m_TerminalBlockCreator = accessoriesCreators.TerminalBlockCreator;
        m_BusBarAdapterCreator = accessoriesCreators.BusBarAdapterCreator;
        m_FuseHolderCreator = accessoriesCreators.FuseHolderCreator;
        // Add and remove commands take the view model instance the user clicked; AddAccessory and
        // RemoveAccessory find the accessory kind by comparing it against the current properties.
        AddAccessoryCommand = new DelegateCommand<ArticleBaseViewModel>(AddAccessory);
        RemoveAccessoryCommand = new DelegateCommand<ArticleBaseViewModel>(RemoveAccessory);
        NavigateToLoadCommand = new DelegateCommand(NavigateToLoad);
        NavigateToAssociatedFeederCommand = new DelegateCommand(NavigateToAssociatedFeeder);
        NavigateToInfeedCommand = new DelegateCommand(NavigateToInfeed);
        // Display texts are read once here from the text provider's keys and are not refreshed on
        // later changes.
        InstallationGuidelinesNote = textProvider.GetText("LoadFeederInstallationGuidelinesNote");
        InstallationGuidelinesLink = textProvider.GetText("LoadFeederInstallationGuidelinesNoteUrl");
        MountingKitNote = textProvider.GetText("MountingKitNote");
    }

    /// <summary>
    /// Entry point that must run before the page is used: it stores the device's group and builds
    /// all views, because every other method reads m_LoadFeederGroup and m_Feeder.
    /// </summary>
    public void Initialize(IReadOnlyDevice device)
    {
        ArgumentValidator.AssertNotNull(() => device);
        m_LoadFeederGroup = device.GetGroup();
        Setup();
    }

    /// <summary>
    /// Graph change callback: rebuilds every view from the current graph, whatever the change set
    /// holds, then notifies the computed Is*Possible properties that views bind to.
    /// </summary>
    public void OnChange(GraphChangeSet changes)
    {
        Setup();
        OnPropertyChanged("IsLinkModulePossible");
        OnPropertyChanged("IsMountingKitPossible");
        OnPropertyChanged("IsWiringKitPossible");
        OnPropertyChanged("IsStandaloneSupportPossible");
        OnPropertyChanged("IsTerminalBlockPossible");
        OnPropertyChanged("IsBusBarAdapterPossible");
        OnPropertyChanged("IsFuseHolderPossible");
    }

    /// <summary>
    /// Resolves the feeder, then rebuilds all article and accessory views. The order matters: the
    /// bus bar adapter view is built before the mounting kit view, and both before the link module,
    /// wiring kit and standalone support views, because those later views check the earlier
    /// properties for removability and placeholder visibility.
    /// </summary>
    private void Setup()
    {
        // The IEC environment is asked first; only if the group has no IEC feeder is the UL
        // environment tried. If neither finds one, m_Feeder keeps its previous value.
        IFeederIec feederIec = m_MainCircuitEnvironmentIec.GetFeeders(m_LoadFeederGroup).FirstOrDefault();
        if (feederIec != null)
        {
            m_Feeder = new FeederCommonModel(feederIec);
        }
        else
        {
            IFeederUl feederUl = m_MainCircuitEnvironmentUl.GetFeeders(m_LoadFeederGroup).FirstOrDefault();
            if (feederUl != null)
            {
                m_Feeder = new FeederCommonModel(feederUl);
            }
        }
        CreateProtectorAndLimiterView();
        CreateContactorsViews();
        CreateOverloadRelayView();
        CreateTerminalBlockView();
        CreateBusBarAdapterView();
        CreateMountingKitView();
        CreateLinkModuleView();
        CreateWiringKitView();
        CreateStandaloneSupportView();
        // The message appears only when no creator in All reports accessories possible for this
        // feeder; a single possible kind clears it.
        if (!m_AccessoriesCreators.All.Any((IAccessoryCreator c) => c.AreAccessoriesPossible(m_Feeder)))
        {
            AccessoriesMessage = "NoAccessoriesForCombination";
        }
        else
        {
            AccessoriesMessage = null;
        }
    }

    /// <summary>
    /// Matches by reference against the currently displayed instances, so a placeholder from before
    /// a rebuild matches no branch. Fuse holder and other kinds without a branch here do nothing.
    /// </summary>
    private void AddAccessory(ArticleBaseViewModel accessory)
    {
        if (accessory == LinkModule)
        {
            AddLinkModule();
        }
        if (accessory == WiringKit)
        {
            AddWiringKit();
        }
        if (accessory == StandaloneSupport)
        {
            AddStandaloneSupport();
        }
        if (accessory == MountingKit)
        {
            AddMountingKit();
        }
        if (accessory == TerminalBlock)
        {
            AddTerminalBlock();
        }
        if (accessory == BusBarAdapter)
        {
            AddBusBarAdapter();
        }
    }

    /// <summary>
    /// Adds a link module. If a wiring kit already exists and the wiring kit creator reports it
    /// incompatible with a link module, the user must confirm removal of the wiring kit first;
    /// answering No cancels the add.
    /// </summary>
    private void AddLinkModule()
    {
        bool createLinkModule = true;
        if (WiringKit is AccessoryViewModel && !m_WiringKitCreator.AreAccessoriesCompatibleWith(m_Feeder, AccessoryType.LinkModule))
        {
            MessageBoxSelection messageBoxResult = m_PopupService.ShowMessageBox(new MessageBoxDefinition
            {
                Icon = MessageBoxIcons.Warning,
                Title = "Warning",
                Message = "AddingLinkModuleWillRemoveWiringKitWarning",
                FooterButtons = MessageBoxFooterButtons.YesNo
            });
            if (messageBoxResult == MessageBoxSelection.Yes)
            {
                DeleteAccessories(m_WiringKitCreator);
            }
            else
            {
                createLinkModule = false;
            }
        }
        if (createLinkModule)
        {
            // When the standalone support is still only a placeholder and is possible, it is
            // created together with the link module in the same command.
            if (StandaloneSupport is AccessoryAddViewModel && IsStandaloneSupportPossible)
            {
                CreateAccessories(m_LinkModuleCreator, m_StandaloneSupportCreator);
            }
            else
            {
                CreateAccessories(m_LinkModuleCreator);
            }
        }
        // Runs even when the add was cancelled, so the view always reflects the graph after the
        // dialog.
        CreateLinkModuleView();
    }

    /// <summary>
    /// Mirror of AddLinkModule: an existing, incompatible link module must be removed, after
    /// confirmation, before a wiring kit is added.
    /// </summary>
    private void AddWiringKit()
    {
        bool createWiringKit = true;
        if (LinkModule is AccessoryViewModel && !m_WiringKitCreator.AreAccessoriesCompatibleWith(m_Feeder, AccessoryType.LinkModule))
        {
            MessageBoxSelection messageBoxResult = m_PopupService.ShowMessageBox(new MessageBoxDefinition
            {
                Icon = MessageBoxIcons.Warning,
                Title = "Warning",
                Message = "AddingWiringKitWillRemoveLinkModuleWarning",
                FooterButtons = MessageBoxFooterButtons.YesNo
            });
            if (messageBoxResult == MessageBoxSelection.Yes)
            {
                DeleteAccessories(m_LinkModuleCreator);
            }
            else
            {
                createWiringKit = false;
            }
        }
        if (createWiringKit)
        {
            CreateAccessories(m_WiringKitCreator);
        }
        // The link module view is rebuilt too because the confirmed path may have deleted the link
        // module.
        CreateWiringKitView();
        CreateLinkModuleView();
    }

    private void AddStandaloneSupport()
    {
        CreateAccessories(m_StandaloneSupportCreator);
        CreateStandaloneSupportView();
    }

    /// <summary>
    /// Adding a mounting kit removes any wiring kit and also creates a standalone support, in three
    /// separate command executions.
    /// </summary>
    private void AddMountingKit()
    {
        DeleteAccessories(m_WiringKitCreator);
        CreateAccessories(m_MountingKitCreator);
        CreateAccessories(m_StandaloneSupportCreator);
        // The mounting kit view is rebuilt first because the link module, wiring kit and
        // standalone support views read MountingKit to decide removability and whether the wiring
        // kit placeholder is shown.
        CreateMountingKitView();
        CreateLinkModuleView();
        CreateWiringKitView();
        CreateStandaloneSupportView();
    }

    private void AddTerminalBlock()
    {
        CreateAccessories(m_TerminalBlockCreator);
        CreateTerminalBlockView();
    }

    /// <summary>
    /// A bus bar adapter replaces wiring kit, mounting kit and link module: those are deleted
    /// first, then the adapter and a standalone support are created.
    /// </summary>
    private void AddBusBarAdapter()
    {
        DeleteAccessories(m_WiringKitCreator);
        DeleteAccessories(m_MountingKitCreator);
        DeleteAccessories(m_LinkModuleCreator);
        CreateAccessories(m_BusBarAdapterCreator);
        CreateAccessories(m_StandaloneSupportCreator);
        // BusBarAdapter is rebuilt before the dependent views because they all check it.
        CreateBusBarAdapterView();
        CreateMountingKitView();
        CreateLinkModuleView();
        CreateWiringKitView();
        CreateStandaloneSupportView();
    }

    /// <summary>
    /// Deletes the clicked accessory and rebuilds the views that depend on it; as in AddAccessory,
    /// matching is by reference, and kinds without a branch, such as the terminal block, are
    /// ignored.
    /// </summary>
    private void RemoveAccessory(ArticleBaseViewModel accessory)
    {
        if (accessory == LinkModule)
        {
            DeleteAccessories(m_LinkModuleCreator);
            CreateLinkModuleView();
        }
        if (accessory == WiringKit)
        {
            DeleteAccessories(m_WiringKitCreator);
            CreateWiringKitView();
        }
        if (accessory == StandaloneSupport)
        {
            // A standalone support cannot be removed alone while a link module exists. On Yes both
            // are deleted in one command; on No nothing is deleted and only the view is rebuilt.
            if (LinkModule is AccessoryViewModel)
            {
                MessageBoxSelection messageBoxResult = m_PopupService.ShowMessageBox(new MessageBoxDefinition
                {
                    Icon = MessageBoxIcons.Warning,
                    Title = "Warning",
                    Message = "StandaloneSupportLinkModuleRequiredWarnig",
                    FooterButtons = MessageBoxFooterButtons.YesNo
                });
                if (messageBoxResult == MessageBoxSelection.Yes)
                {
                    DeleteAccessories(m_StandaloneSupportCreator, m_LinkModuleCreator);
                }
            }
            else
            {
                DeleteAccessories(m_StandaloneSupportCreator);
            }
            CreateStandaloneSupportView();
        }
        if (accessory == MountingKit)
        {
            // Removing the mounting kit also removes the link module. The wiring kit view is
            // rebuilt because its placeholder is hidden while a mounting kit exists.
            DeleteAccessories(m_MountingKitCreator, m_LinkModuleCreator);
            CreateMountingKitView();
            CreateLinkModuleView();
            CreateWiringKitView();
        }
        if (accessory == BusBarAdapter)
        {
            DeleteAccessories(m_BusBarAdapterCreator);
            CreateBusBarAdapterView();
            CreateMountingKitView();
            CreateLinkModuleView();
            CreateWiringKitView();
            CreateStandaloneSupportView();
        }
    }

    /// <summary>
    /// Callback given to every article view to show details for an article number; system
    /// exceptions from the popup are logged instead of propagating to the UI.
    /// </summary>
    private void OpenArticlePopup(string mlfb)
    {
        try
        {
            m_PopupService.ShowArticleDetails(mlfb, ArticleDetailsFooterButton.AddToBasket);
        }
        catch (SystemException ex)
        {
            CPDLogger.Error(ex, "Error opening article popup for " + mlfb, false, true);
        }
    }

    /// <summary>
    /// Runs all given creators inside one plugin delegate command, named "AccessoryCreated" and
    /// executed at once, so they share the same graph instance. The article numbers each creator
    /// reports as created are passed to statistics when a statistics service was injected.
    /// </summary>
    private void CreateAccessories(params IAccessoryCreator[] accessoryCreators)
    {
        m_PluginCommandFactory.CreateDelegateCommand(delegate (IGraph graph, object? _)
        {
            foreach (IAccessoryCreator accessoryCreator in accessoryCreators)
            {
                AccessoryCreationResult accessoryCreationResult = accessoryCreator.CreateAccessories(m_Feeder, graph);
                m_Statistics?.RecordUserAddedAccessories(accessoryCreator.AccessoryType, from article in accessoryCreationResult.CreatedArticles
                                                                                          select article.Mlfb);
            }
        }, "AccessoryCreated").Execute(null);
    }

    /// <summary>
    /// Counterpart of CreateAccessories for removal, executed as one "AccessoryRemoved" command;
    /// statistics record only the accessory type, not articles.
    /// </summary>
    private void DeleteAccessories(params IAccessoryCreator[] accessoryCreators)
    {
        m_PluginCommandFactory.CreateDelegateCommand(delegate (IGraph graph, object? _)
        {
            foreach (IAccessoryCreator accessoryCreator in accessoryCreators)
            {
                accessoryCreator.DeleteAccessories(m_Feeder, graph);
                m_Statistics?.RecordUserRemovedAccessories(accessoryCreator.AccessoryType);
            }
        }, "AccessoryRemoved").Execute(null);
    }

    /// <summary>
    /// Builds the limiter and short-circuit protection views from the feeder. Each navigate command
    /// captures its own device, so clicking goes to that device. The fuse holder view depends on
    /// the protector and is cleared when there is none.
    /// </summary>
    private void CreateProtectorAndLimiterView()
    {
        ICpdFeederDeviceProperties limiter = m_Feeder.ShortCircuitLimiterDevice;
        if (limiter != null)
        {
            Limiter = new ControlDeviceArticleViewModel(limiter, OpenArticlePopup)
            {
                NavigateToDeviceCommand = new DelegateCommand(delegate
                {
                    m_NavigationService.Navigate(limiter);
                }),
                ArticleType = "Limiter"
            };
            HasLimiter = true;
        }
        else
        {
            Limiter = null;
            HasLimiter = false;
        }
        ICpdFeederDeviceProperties cpdFeederDeviceProperties = m_Feeder.ShortCircuitProtectionDevice;
        if (cpdFeederDeviceProperties != null)
        {
            Protector = new ControlDeviceArticleViewModel(cpdFeederDeviceProperties, OpenArticlePopup)
            {
                NavigateToDeviceCommand = new DelegateCommand(delegate
                {
                    m_NavigationService.Navigate(cpdFeederDeviceProperties);
                }),
                ArticleType = "Protector"
            };
            CreateFuseHolderView();
        }
        else
        {
            Protector = null;
            FuseHolder = null;
        }
    }

    /// <summary>
    /// Fuse holders are shown only for fused protection. Existing holders are not removable here,
    /// and both the existing view and the placeholder navigate to the short-circuit protection
    /// device instead of using AddAccessoryCommand.
    /// </summary>
    private void CreateFuseHolderView()
    {
        if (m_Feeder.ProtectionType == ProtectionType.Fused)
        {
            List<string> list = m_FuseHolderCreator.GetArticleMlfbs(m_LoadFeederGroup).ToList();
            if (list.Any())
            {
                FuseHolder = new AccessoryViewModel(list, "FuseHolder", OpenArticlePopup, m_TextProvider)
                {
                    IsRemovable = false,
                    NavigateToDeviceCommand = new DelegateCommand(delegate
                    {
                        m_NavigationService.Navigate(m_Feeder.ShortCircuitProtectionDevice);
                    }),
                    ArticleType = "FuseHolder"
                };
            }
            else if (IsFuseHolderPossible)
            {
                FuseHolder = new AccessoryAddViewModel("FuseHolder", new DelegateCommand(delegate
                {
                    m_NavigationService.Navigate(m_Feeder.ShortCircuitProtectionDevice);
                }), m_TextProvider)
                {
                    ArticleType = "FuseHolder"
                };
            }
            else
            {
                FuseHolder = null;
            }
        }
        else
        {
            FuseHolder = null;
        }
    }

    /// <summary>
    /// Link module view: a placeholder when none exist and one is possible, null when none is
    /// possible, otherwise the existing articles. Those can be removed only while neither a
    /// mounting kit nor a bus bar adapter exists, since removing those removes or governs the link
    /// module.
    /// </summary>
    private void CreateLinkModuleView()
    {
        IEnumerable<string> articleMlfbs = m_LinkModuleCreator.GetArticleMlfbs(m_LoadFeederGroup);
        if (articleMlfbs.IsNullOrEmpty())
        {
            if (IsLinkModulePossible)
            {
                LinkModule = new AccessoryAddViewModel("LinkModule", AddAccessoryCommand, m_TextProvider)
                {
                    ArticleType = "LinkModule"
                };
            }
            else
            {
                LinkModule = null;
            }
            return;
        }
        LinkModule = new AccessoryViewModel(articleMlfbs, "LinkModule", OpenArticlePopup, m_TextProvider)
        {
            IsRemovable = (!(MountingKit is AccessoryViewModel) && !(BusBarAdapter is AccessoryViewModel)),
            RemoveCommand = RemoveAccessoryCommand,
            ArticleType = "LinkModule"
        };
    }

    /// <summary>
    /// Builds one view per switching device for one to three devices; any other count, including
    /// zero, leaves the list empty. For example, two devices give views typed "Contactor0" and
    /// "Contactor1", with HasMultipleContactors and IsReversingStarter true and HasThreeContactors
    /// false.
    /// </summary>
    private void CreateContactorsViews()
    {
        List<ICpdFeederDeviceProperties> switchingDevices = m_Feeder.SwitchingDevices.ToList();
        List<ArticleBaseViewModel> contactorViews = new List<ArticleBaseViewModel>();
        switch (switchingDevices.Count)
        {
            case 1:
            {
                ICpdFeederDeviceProperties contactor = switchingDevices[0];
                contactorViews.Add(CreateContactorView(contactor, 0));
                break;
            }
            case 2:
            {
                ICpdFeederDeviceProperties firstContactor = switchingDevices[0];
                contactorViews.Add(CreateContactorView(firstContactor, 0));
                ICpdFeederDeviceProperties secondContactor = switchingDevices[1];
                contactorViews.Add(CreateContactorView(secondContactor, 1));
                break;
            }
            case 3:
            {
                ICpdFeederDeviceProperties firstContactor = switchingDevices[0];
                contactorViews.Add(CreateContactorView(firstContactor, 0));
                ICpdFeederDeviceProperties secondContactor = switchingDevices[1];
                contactorViews.Add(CreateContactorView(secondContactor, 1));
                ICpdFeederDeviceProperties thirdContactor = switchingDevices[2];
                contactorViews.Add(CreateContactorView(thirdContactor, 2));
                break;
            }
        }
        Contactors = contactorViews;
        // These flags are read from the finished list, so they agree with the views that were
        // actually built.
        HasMultipleContactors = Contactors.Count > 1;
        IsReversingStarter = Contactors.Count == 2;
        HasThreeContactors = Contactors.Count == 3;
    }

    /// <summary>
    /// ArticleType is "Contactor" followed by the zero-based position, so the first device is
    /// "Contactor0".
    /// </summary>
    private ControlDeviceArticleViewModel CreateContactorView(ICpdFeederDeviceProperties contactor, int contactorNumber)
    {
        return new ControlDeviceArticleViewModel(contactor, OpenArticlePopup)
        {
            NavigateToDeviceCommand = new DelegateCommand(delegate
            {
                m_NavigationService.Navigate(contactor);
            }),
            ArticleType = "Contactor" + contactorNumber
        };
    }

    /// <summary>
    /// Terminal blocks can be added but never removed here: existing ones get IsRemovable false and
    /// no RemoveCommand.
    /// </summary>
    private void CreateTerminalBlockView()
    {
        IEnumerable<string> articleMlfbs = m_TerminalBlockCreator.GetArticleMlfbs(m_LoadFeederGroup);
        if (articleMlfbs.IsNullOrEmpty())
        {
            if (IsTerminalBlockPossible)
            {
                TerminalBlock = new AccessoryAddViewModel("Cpd_TerminalBlock", AddAccessoryCommand, m_TextProvider)
                {
                    ArticleType = "TerminalBlock"
                };
            }
            else
            {
                TerminalBlock = null;
            }
            return;
        }
        TerminalBlock = new AccessoryViewModel(articleMlfbs, "Cpd_TerminalBlock", OpenArticlePopup, m_TextProvider)
        {
            IsRemovable = false,
            ArticleType = "TerminalBlock"
        };
    }

    private void CreateMountingKitView()
    {
        IEnumerable<string> articleMlfbs = m_MountingKitCreator.GetArticleMlfbs(m_LoadFeederGroup);
        if (articleMlfbs.IsNullOrEmpty())
        {
            // The placeholder is hidden while a bus bar adapter exists, because AddBusBarAdapter
            // deletes mounting kits.
            if (IsMountingKitPossible && !(BusBarAdapter is AccessoryViewModel))
            {
                MountingKit = new AccessoryAddViewModel("MountingKit", AddAccessoryCommand, m_TextProvider)
                {
                    ArticleType = "MountingKit"
                };
            }
            else
            {
                MountingKit = null;
            }
        }
        else
        {
            // An existing mounting kit is locked while a bus bar adapter exists.
            MountingKit = new AccessoryViewModel(articleMlfbs, "MountingKit", OpenArticlePopup, m_TextProvider)
            {
                IsRemovable = (!(BusBarAdapter is AccessoryViewModel)),
                RemoveCommand = RemoveAccessoryCommand,
                ArticleType = "MountingKit"
            };
        }
        // The mounting kit note is shown only when mounting kit, link module and wiring kit are
        // all possible for this feeder.
        ShowMountingKitNote = IsMountingKitPossible && IsLinkModulePossible && IsWiringKitPossible;
    }

    private void CreateWiringKitView()
    {
        IEnumerable<string> articleMlfbs = m_WiringKitCreator.GetArticleMlfbs(m_LoadFeederGroup);
        if (articleMlfbs.IsNullOrEmpty())
        {
            // The placeholder is hidden while a mounting kit or bus bar adapter exists, because
            // adding either of those deletes wiring kits.
            if (IsWiringKitPossible && !(MountingKit is AccessoryViewModel) && !(BusBarAdapter is AccessoryViewModel))
            {
                WiringKit = new AccessoryAddViewModel("WiringKit", AddAccessoryCommand, m_TextProvider)
                {
                    ArticleType = "WiringKit"
                };
            }
            else
            {
                WiringKit = null;
            }
        }
        else
        {
            // An existing wiring kit is always removable, unlike the link module and standalone
            // support.
            WiringKit = new AccessoryViewModel(articleMlfbs, "WiringKit", OpenArticlePopup, m_TextProvider)
            {
                IsRemovable = true,
                RemoveCommand = RemoveAccessoryCommand,
                ArticleType = "WiringKit"
            };
        }
    }

    /// <summary>
    /// The overload relay is shown only if the first subgroup of the load feeder group has a device
    /// in the FeederSwitching role in either the IEC or the UL environment. In that case the view
    /// is built from the feeder's overload protection device.
    /// </summary>
    private void CreateOverloadRelayView()
    {
        ICpdFeederDeviceProperties overloadRelay;
        // The first subgroup is looked up separately for each environment, and the two device
        // sequences are concatenated so one non-null device from either is enough.
        if (m_MainCircuitEnvironmentIec.GetFeederDevices(m_LoadFeederGroup.GetGroups().FirstOrDefault(), FeederRole.FeederSwitching).Concat(m_MainCircuitEnvironmentUl.GetFeederDevices(m_LoadFeederGroup.GetGroups().FirstOrDefault(), FeederRole.FeederSwitching)).FirstOrDefault() != null)
        {
            HasOverloadRelay = true;
            overloadRelay = m_Feeder.OverloadProtectionDevice;
            OverLoadRelay = new ControlDeviceArticleViewModel(overloadRelay, OpenArticlePopup)
            {
                NavigateToDeviceCommand = new DelegateCommand(delegate
                {
                    m_NavigationService.Navigate(overloadRelay);
                }),
                ArticleType = "OverloadRelay"
            };
        }
        else
        {
            HasOverloadRelay = false;
            OverLoadRelay = null;
        }
    }

    /// <summary>
    /// Standalone support removability follows the same rule as the link module: locked while a
    /// mounting kit or bus bar adapter exists, because those add it alongside themselves.
    /// </summary>
    private void CreateStandaloneSupportView()
    {
        IEnumerable<string> articleMlfbs = m_StandaloneSupportCreator.GetArticleMlfbs(m_LoadFeederGroup);
        if (articleMlfbs.IsNullOrEmpty())
        {
            if (IsStandaloneSupportPossible)
            {
                StandaloneSupport = new AccessoryAddViewModel("StandaloneSupport", AddAccessoryCommand, m_TextProvider)
                {
                    ArticleType = "StandaloneSupport"
                };
            }
            else
            {
                StandaloneSupport = null;
            }
            return;
        }
        StandaloneSupport = new AccessoryViewModel(articleMlfbs, "StandaloneSupport", OpenArticlePopup, m_TextProvider)
        {
            IsRemovable = (!(MountingKit is AccessoryViewModel) && !(BusBarAdapter is AccessoryViewModel)),
            RemoveCommand = RemoveAccessoryCommand,
            ArticleType = "StandaloneSupport"
        };
    }

    /// <summary>
    /// The bus bar adapter has no dependency on other accessories: its placeholder depends only on
    /// IsBusBarAdapterPossible, and an existing adapter is always removable.
    /// </summary>
    private void CreateBusBarAdapterView()
    {
        IEnumerable<string> articleMlfbs = m_BusBarAdapterCreator.GetArticleMlfbs(m_LoadFeederGroup);
        if (articleMlfbs.IsNullOrEmpty())
        {
            if (IsBusBarAdapterPossible)
            {
                BusBarAdapter = new AccessoryAddViewModel("BusBarAdapter", AddAccessoryCommand, m_TextProvider)
                {
                    ArticleType = "BusBarAdapter"
                };
            }
            else
            {
                BusBarAdapter = null;
            }
            return;
        }
        BusBarAdapter = new AccessoryViewModel(articleMlfbs, "BusBarAdapter", OpenArticlePopup, m_TextProvider)
        {
            IsRemovable = true,
            RemoveCommand = RemoveAccessoryCommand,
            ArticleType = "BusBarAdapter"
        };
    }

    /// <summary>
    /// Navigates to the first electrical load of the group in the environment matching the feeder's
    /// standard; a standard other than IEC or UL does nothing.
    /// </summary>
    private void NavigateToLoad()
    {
        if (m_Feeder.Standard == ElectricalStandard.Iec)
        {
            IElectricalLoadIec electricalLoad = m_MainCircuitEnvironmentIec.GetElectricalLoads(m_LoadFeederGroup).FirstOrDefault();
            m_NavigationService.Navigate(electricalLoad);
        }
        else if (m_Feeder.Standard == ElectricalStandard.UL)
        {
            IElectricalLoadUl electricalLoad2 = m_MainCircuitEnvironmentUl.GetElectricalLoads(m_LoadFeederGroup).FirstOrDefault();
            m_NavigationService.Navigate(electricalLoad2);
        }
    }

    private void NavigateToAssociatedFeeder()
    {
        m_NavigationService.Navigate(m_Feeder);
    }

    /// <summary>
    /// The infeed is taken to be the parent group of the load feeder group.
    /// </summary>
    private void NavigateToInfeed()
    {
        IReadOnlyGroup parent = m_LoadFeederGroup.GetParent();
        m_NavigationService.Navigate(parent);
    }
}
