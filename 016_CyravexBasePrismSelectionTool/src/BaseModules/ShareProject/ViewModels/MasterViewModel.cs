/*
 * Presents the share-project entry point, tracking whether the user is signed in to the mall and
 * opening the share popup as a modal. The constructor resolves its services from the service
 * locator, then InitShareProjectMask subscribes to text changes, application termination and mall
 * connection changes. Each of these re-raises IsLoggedIn. Opening the popup builds a
 * ShareProjectViewModel for the optional explicit project id and forwards that view model's two
 * events through this class's events while it is wired up. Dispose detaches what
 * InitShareProjectMask attached.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;

using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Models;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.ViewModels;

public class MasterViewModel : ViewModelBase, IShareProjectPresenter {
    private readonly IAppComponent _appComponent;
    private readonly IClipboard _clipboard;
    private readonly ICommercialService _commercialService;
    /// <summary>
    /// Null until SetOptionalSolutionToShare receives a non-empty id; it is passed into every
    /// ShareProjectViewModel created afterwards.
    /// </summary>
    private string _explicitProjectIdToShare;
    private readonly IPopupService _popupService;
    private readonly IStatisticsService _statisticsService;
    /// <summary>
    /// Created in InitShareProjectMask and set back to null by Dispose, so termination handling
    /// stops after disposal.
    /// </summary>
    private IApplicationTerminationObserver _terminationObserver;
    private readonly IApplicationTerminationService _terminationService;
    private readonly ITextProvider<string> _textProvider;

    public MasterViewModel(ShareProjectMetaInfos shareProjectMetaInfos, IPopupService popupService) {
        ShareProjectMetaInfo = shareProjectMetaInfos;
        _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
        _appComponent = ServiceLocator.Current.GetInstance<IAppComponent>();
        _clipboard = ServiceLocator.Current.GetInstance<IClipboard>();
        _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();

        _terminationService = ServiceLocator.Current.GetInstance<IApplicationTerminationService>();
        _statisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>();
        ServiceLocator.Current.GetInstance<ICacheAppComponent>();
        _popupService = popupService;
        OpenShareProjectCommand = new DelegateCommand(OnOpenShareProjectCommandExecute);
        // Must run last, because it subscribes to the services assigned above and raises
        // IsLoggedIn.
        InitShareProjectMask();
    }

    /// <summary>
    /// Computed on every read with no cached value, so raising PropertyChanged makes bindings query
    /// the commercial service again.
    /// </summary>
    public bool IsLoggedIn => _commercialService.IsSignedInToMall();

    public DelegateCommand OpenShareProjectCommand { get; private set; }

    public ShareProjectMetaInfos ShareProjectMetaInfo { get; set; }

    public bool ShowAsIconButton => ShareProjectMetaInfo.VisualizationMode == ShareProjectConstants.VisualizationMode.IconButton;

    public bool ShowAsIconButtonWithText => ShareProjectMetaInfo.VisualizationMode ==
                                            ShareProjectConstants.VisualizationMode.IconButtonWithText;

    public void CheckLoginState() {
        OnPropertyChanged(nameof(IsLoggedIn));
    }

    /// <summary>
    /// Each unsubscription is null-guarded. Clearing the observer makes a second Dispose skip
    /// Unsubscribe. OnMallConnectionChanged uses ?. on the command, which tolerates the null set
    /// here.
    /// </summary>
    public override void Dispose() {
        base.Dispose();
        if (_commercialService != null) {
            _commercialService.MallConnectionChanged -= OnMallConnectionChanged;
        }
        if (_textProvider != null) {
            _textProvider.TextChanged -= OnTextChanged;
        }
        if (_terminationService != null && _terminationObserver != null) {
            _terminationService.Unsubscribe(_terminationObserver);
            _terminationObserver = null;
        }
        _explicitProjectIdToShare = null;
        OpenShareProjectCommand = null;
    }

    private void InitShareProjectMask() {
        _textProvider.TextChanged += OnTextChanged;
        // The observer is created and its handler attached before it is subscribed, so the handler
        // is in place before the termination service can notify it.
        _terminationObserver = _terminationService.CreateObserver();
        _terminationObserver.PublisherNotification += OnApplicationTermination;
        _terminationService.Subscribe(_terminationObserver);
        _commercialService.MallConnectionChanged += OnMallConnectionChanged;

        CheckLoginState();
    }

    private void OnApplicationTermination() {
        // After Dispose the observer is null and this call is skipped.
        _terminationObserver?.Terminate(true);
    }

    private void OnMallConnectionChanged() {
        CheckLoginState();
        // CheckLoginState runs on the calling thread, while RaiseCanExecuteChanged is invoked
        // synchronously on the application dispatcher, whichever thread raised the event.
        Application.Current.Dispatcher.Invoke(() => { OpenShareProjectCommand?.RaiseCanExecuteChanged(); });
    }

    private void OnOpenShareProjectCommandExecute() {
        using ShareProjectViewModel shareProjectViewModel = new ShareProjectViewModel(_textProvider, _commercialService,_appComponent,_clipboard, _explicitProjectIdToShare, _popupService);
        shareProjectViewModel.ShareStatusChanged += OnShareStatusChanged;
        shareProjectViewModel.ShareLinkApplied += OnShareLinkApplied;
        _popupService?.ShowModal<Views.ShareProjectPopup>(shareProjectViewModel);
        _statisticsService.RecordAsync(GlobalConstants.StatisticsEventIds.ShowShareProjectDialog);
        // Detaching before disposal leaves the disposed popup view model with no reference back to
        // this instance.
        shareProjectViewModel.ShareStatusChanged -= OnShareStatusChanged;
        shareProjectViewModel.ShareLinkApplied -= OnShareLinkApplied;
    }

    private void OnShareLinkApplied() {
        ShareLinkApplied?.Invoke();
    }

    private void OnShareStatusChanged() {
        ShareStatusChanged?.Invoke();
    }

    /// <summary>
    /// The new culture is ignored; a text change only re-raises the sign-in state.
    /// </summary>
    private void OnTextChanged(CultureInfo newCultureInfo) {
        CheckLoginState();
    }

    public override void Refresh() {
        CheckLoginState();
    }

    /// <summary>
    /// Null or empty ids are ignored and the previous id is kept: SetOptionalSolutionToShare("A")
    /// followed by SetOptionalSolutionToShare("") still shares "A".
    /// </summary>
    public void SetOptionalSolutionToShare(string projectId) {
        if (string.IsNullOrEmpty(projectId)) {
            return;
        }
        _explicitProjectIdToShare = projectId;
    }

    /// <summary>
    /// Raised only while a popup view model is wired up in OnOpenShareProjectCommandExecute,
    /// relaying its events of the same names.
    /// </summary>
    public event Action ShareLinkApplied;
    public event Action ShareStatusChanged;
}
