/*
 * Hosts the configurator's popups. A static OpenInfoPopup event from ConfiguratorLayoutHelper
 * carries a popup type, a target area and extra data, and the manager builds the matching view
 * model, refreshes it with that data and places it in one of six area properties the view binds
 * to. Before each open, every area is disposed and cleared, so at most one area holds a popup
 * after this path runs. A PopupClosed event from a created popup tears everything down again and
 * forwards the close through ConfiguratorLayoutHelper. The remembered type and area let a repeated
 * identical open request be ignored, and IsPopupActiv is raised by hand after each change.
 */
#region

using System;

using C1.WPF.DataGrid;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.SelectionEngine;
using Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Popups;
#endregion

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    public class PopupManagerViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Passed to each popup view model that GetPopupInstance creates.
        /// </summary>
        private readonly ConfiguratorCore _core;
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
        private readonly IClipboard _clipboard;

        /// <summary>
        /// Each area field holds the popup view model shown in one screen region, or null when that
        /// region is empty; OnOpenInfoPopupRaised leaves at most one of them filled.
        /// </summary>
        private BasePopupViewModel _bottomRightArea;

        private BasePopupViewModel _centerArea;

        private BasePopupViewModel _completeArea;

        /// <summary>
        /// Area and type of the popup currently open, both null when none is; OnOpenInfoPopupRaised
        /// compares them so that a repeated request for the same popup is dropped.
        /// </summary>
        private PopupAreas? _currentPopupArea;

        private PopupTypes? _currentPopupType;

        private BasePopupViewModel _fullArea;

        private BasePopupViewModel _rightArea;

        private BasePopupViewModel _topRightArea;

        #endregion

        #region Constructors

        /// <summary>
        /// Only _core, _dialogService, _popupService and _clipboard serve more than one popup type;
        /// the other services are kept solely to hand on to SlavesEditorViewModel.
        /// </summary>
        public PopupManagerViewModel(ConfiguratorCore core,
                                     IDialogService dialogService,
                                     IPopupService popupService,
                                     IClipboard clipboard,
                                     ITextAppComponent textAppComponent,
                                     ILocaleAppComponent localeAppComponent,
                                     IAppSettings appSettings,
                                     ITextProvider<string> textProvider,
                                     ICommercialService commercialService,
                                     ITechnicalCompareService technicalCompareService,
                                     IMessenger messenger,
                                     ISolutionGraph solutionGraph,
                                     IStateMachineClientBusiness stateMachineClientBusiness,
                                     IGroupService groupService,
                                     ICatalogInfosService catalogInfosService,
                                     IAccessoryTypeService accessoryTypeService,
                                     IStatisticsService statisticsService,
                                     IUserSelectionService userSelectionService,
                                     IChangeTrackingService changeTrackingService,
                                     IInfoWaitingPopUpService waitingPopUpService,
                                     IDeviceFactoryService deviceFactoryService)
        {
            _core = core;
            _dialogService = dialogService;
            _popupService = popupService;

            // Subscribed here and removed in Dispose, because the static event would otherwise
            // keep this instance reachable and keep delivering open requests to it.
            ConfiguratorLayoutHelper.OpenInfoPopup += OnOpenInfoPopupRaised;

            CloseAllPopupsCommand = new DelegateCommand(OnCloseAllPopupsCommandExecute);

            _clipboard = clipboard;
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

        #region Properties

        public BasePopupViewModel BottomRightArea
        {
            get { return _bottomRightArea; }
            set
            {
                _bottomRightArea = value;
                RaisePropertyChanged(nameof(BottomRightArea));
            }
        }

        public BasePopupViewModel CenterArea
        {
            get { return _centerArea; }
            set
            {
                _centerArea = value;
                RaisePropertyChanged(nameof(CenterArea));
            }
        }

        public DelegateCommand CloseAllPopupsCommand { get; set; }

        public BasePopupViewModel CompleteArea
        {
            get { return _completeArea; }
            set
            {
                _completeArea = value;
                RaisePropertyChanged(nameof(CompleteArea));
            }
        }

        public BasePopupViewModel FullArea
        {
            get { return _fullArea; }
            set
            {
                _fullArea = value;
                RaisePropertyChanged(nameof(FullArea));
            }
        }

        /// <summary>
        /// Derived from the six area fields. Their setters raise only their own names, so the code
        /// raises IsPopupActiv itself after each batch of area changes.
        /// </summary>
        public bool IsPopupActiv => BottomRightArea != null || TopRightArea != null || CenterArea != null || FullArea != null || RightArea != null ||
                                    CompleteArea != null;


        public BasePopupViewModel RightArea
        {
            get { return _rightArea; }
            set
            {
                _rightArea = value;
                RaisePropertyChanged(nameof(RightArea));
            }
        }

        public BasePopupViewModel TopRightArea
        {
            get { return _topRightArea; }
            set
            {
                _topRightArea = value;
                RaisePropertyChanged(nameof(TopRightArea));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the command, the remembered state and all areas, then detaches from the static
        /// open event so later open requests no longer reach this disposed manager.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            CloseAllPopupsCommand = null;

            _currentPopupArea = null;
            _currentPopupType = null;

            DisposeAreas();

            // All areas are null by now, so listeners see IsPopupActiv as false.
            RaisePropertyChanged(nameof(IsPopupActiv));

            ConfiguratorLayoutHelper.OpenInfoPopup -= OnOpenInfoPopupRaised;
            ConfiguratorLayoutHelper.Reset();
        }

        /// <summary>
        /// Removes the PopupClosed handler that GetPopupInstance attached, so the discarded popup
        /// no longer reaches OnOpenPopupClosed. A null area is skipped.
        /// </summary>
        private void DisposeArea(BasePopupViewModel area)
        {
            if (area == null)
                return;

            area.PopupClosed -= OnOpenPopupClosed;
            area.Dispose();
        }

        /// <summary>
        /// Setting each property to null raises that area's PropertyChanged. IsPopupActiv is not
        /// raised here and is left to the callers.
        /// </summary>
        private void DisposeAreas()
        {
            DisposeArea(FullArea);
            FullArea = null;

            DisposeArea(CenterArea);
            CenterArea = null;

            DisposeArea(TopRightArea);
            TopRightArea = null;

            DisposeArea(BottomRightArea);
            BottomRightArea = null;

            DisposeArea(RightArea);
            RightArea = null;

            DisposeArea(CompleteArea);
            CompleteArea = null;
        }

        /// <summary>
        /// Maps a popup type to a new view model, attaches OnOpenPopupClosed and calls Refresh with
        /// the caller's data before returning it, so the instance is loaded before it is placed in
        /// an area. TechnicalCompare yields null without either step, which the caller treats as
        /// nothing to show. Only the default branch assigns an area itself.
        /// </summary>
        private BasePopupViewModel GetPopupInstance(PopupTypes popupType, object additionalInfos)
        {
            BasePopupViewModel res;
            switch (popupType)
            {
                case PopupTypes.AccessoriesChooser:
                    res = new AccessoriesChooserWrapperViewModel(_core, _dialogService);
                    break;
                case PopupTypes.ArticleMultiplier:
                    res = new ArticleMultiplierViewModel(_core);
                    break;
                case PopupTypes.CatalogGraphic:
                    res = new ErrorViewModel(_core);
                    break;
                case PopupTypes.PinAssignment:
                    res = new PinAssignmentViewModel(_core, _dialogService);
                    break;
                case PopupTypes.Search:
                    res = new SearchViewModel(_core);
                    break;
                case PopupTypes.TechnicalCompare:
                    // Returns before the handler and Refresh steps below and leaves
                    // _currentPopupType unchanged.
                    return null;
                case PopupTypes.SimpleInfo:
                    res = new SimpleInformationViewModel(_core);
                    break;
                case PopupTypes.PreAccessoriesInfo:
                    res = new PreAccessoriesInfoViewModel(_core);
                    break;
                case PopupTypes.GraphicExport:
                    res = new GraphicExportViewModel(_core, _dialogService, _clipboard);
                    break;
                case PopupTypes.SmartFilter:
                    res = new SmartFilterViewModel(_core);
                    break;
                case PopupTypes.SlaveEditor:
                    {
                        res = new SlavesEditorViewModel(_core,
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
                                                        _deviceFactoryService);
                        break;
                    }
                case PopupTypes.IoLinkEditor:
                    {
                        res = new IoLinkEditorViewModel(_core, _dialogService);
                        break;
                    }
                case PopupTypes.ConfigurationOptionEditor:
                    res = new ConfigurationOptionWrapperViewModel(_core);
                    break;
                case PopupTypes.PanelControlConfigurator:
                    res = new PanelControlConfiguratorViewModel(_core);
                    break;
                case PopupTypes.AccessoriesChooserSelectionEngine:
                    // The only case that resolves services through ServiceLocator.Current instead
                    // of the injected fields.
                    res = new AccessorySelectionViewModel(_core, new TstServiceWrapper(ServiceLocator.Current), _dialogService, _popupService);
                    break;
                // For an unknown type, an ErrorViewModel is put into CenterArea right here and the
                // error is logged. OnOpenInfoPopupRaised returns early for an ErrorViewModel
                // without choosing an area, so this assignment is what makes it visible.
                default:
                    res = new ErrorViewModel(_core);

                    _currentPopupType = PopupTypes.Error;
                    CenterArea = res;
                    _currentPopupArea = PopupAreas.Center;

                    string errorMessage = $"Unknown type of popup (Type: '{popupType}'). Expand the method 'GetPopupInstance(..)'.";
                    GLog.Error(this, new ModularDeviceConfiguratorException(errorMessage));
                    break;
            }

            // Records the requested type for the duplicate check. In the default branch this
            // replaces the Error value set above.
            _currentPopupType = popupType;
            // The handler is attached before Refresh, so a PopupClosed raised during Refresh
            // already reaches OnOpenPopupClosed.
            res.PopupClosed += OnOpenPopupClosed;
            res.Refresh(additionalInfos);
            return res;
        }

        /// <summary>
        /// Executes the area's close command and blocks until the returned task finishes. Returns
        /// false only when the area or its command is null, which tells the caller whether anything
        /// was closed.
        /// </summary>
        private bool IsRaiseAreaCloseCommandSuccessfully(BasePopupViewModel area)
        {
            if (area?.ClosePopupCommand == null)
                return false;

            area.ClosePopupCommand.Execute(null).Wait();
            return true;
        }

        /// <summary>
        /// Closes only the first filled area, checked in the order center, right, top right, bottom
        /// right, full, complete. OnOpenInfoPopupRaised clears all areas before filling one, so
        /// that first match is the popup it opened. With no area filled, nothing happens.
        /// </summary>
        private void OnCloseAllPopupsCommandExecute()
        {
            if (IsRaiseAreaCloseCommandSuccessfully(CenterArea))
                return;
            if (IsRaiseAreaCloseCommandSuccessfully(RightArea))
                return;
            if (IsRaiseAreaCloseCommandSuccessfully(TopRightArea))
                return;
            if (IsRaiseAreaCloseCommandSuccessfully(BottomRightArea))
                return;
            if (IsRaiseAreaCloseCommandSuccessfully(FullArea))
                return;

            IsRaiseAreaCloseCommandSuccessfully(CompleteArea);
        }

        /// <summary>
        /// Handler for the static open event. Example: a Search request for the Center area while
        /// Search is already open in Center returns at once, leaving the current instance and its
        /// data untouched. A request with a different type or a different area replaces whatever is
        /// open.
        /// </summary>
        private void OnOpenInfoPopupRaised(PopupTypes type, PopupAreas area, object additionalInfos)
        {
            if (_currentPopupArea == area && _currentPopupType == type)
                return;

            // All areas are disposed before the new instance exists, so even a request that ends
            // with no popup below still closes the previous one.
            DisposeAreas();

            BasePopupViewModel popupInstance = GetPopupInstance(type, additionalInfos);

            // A null instance (TechnicalCompare) or one whose CloseAgain is true after Refresh is
            // disposed, and the state is reset so that nothing counts as open.
            if (popupInstance == null || popupInstance.CloseAgain)
            {
                popupInstance?.Dispose();
                _currentPopupArea = null;
                _currentPopupType = null;
                RaisePropertyChanged(nameof(IsPopupActiv));
                return;
            }

            // An ErrorViewModel from the default branch already sits in CenterArea with its area
            // recorded, so only the notification is left to do.
            if (popupInstance is ErrorViewModel)
            {
                RaisePropertyChanged(nameof(IsPopupActiv));
                return;   // Don't define a new popup area, when an error is received!
            }

            switch (area)
            {
                case PopupAreas.Full:
                    FullArea = popupInstance;
                    break;
                case PopupAreas.Center:
                    CenterArea = popupInstance;
                    break;
                case PopupAreas.Right:
                    RightArea = popupInstance;
                    break;
                case PopupAreas.TopRight:
                    TopRightArea = popupInstance;
                    break;
                case PopupAreas.BottomRight:
                    BottomRightArea = popupInstance;
                    break;
                case PopupAreas.Complete:
                    CompleteArea = popupInstance;
                    break;
                // An unknown area is logged and the popup falls back to the center area, while
                // _currentPopupArea below still records the requested value.
                default:
                    GLog.Error(this, new ModularDeviceConfiguratorException($"Unknown typ of 'area' ({area})"));
                    CenterArea = popupInstance;
                    break;
            }

            _currentPopupArea = area;

            RaisePropertyChanged(nameof(IsPopupActiv));
        }

        /// <summary>
        /// Handler for PopupClosed of any popup created by GetPopupInstance. All areas are disposed
        /// and cleared, then the close is passed on through ConfiguratorLayoutHelper with the same
        /// type and data, so other listeners learn which popup closed.
        /// </summary>
        private void OnOpenPopupClosed(PopupTypes popupTypes, object additionalInfos)
        {
            DisposeAreas();
            RaisePropertyChanged(nameof(IsPopupActiv));

            // State is cleared before the close is forwarded, so a listener that opens the same
            // popup again is not skipped by the duplicate check.
            _currentPopupArea = null;
            _currentPopupType = null;

            ConfiguratorLayoutHelper.RaiseCloseInfoPopup(popupTypes, additionalInfos);
        }

        #endregion
    }
}
