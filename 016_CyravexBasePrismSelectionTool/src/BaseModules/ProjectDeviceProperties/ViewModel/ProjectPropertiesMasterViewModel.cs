/*
 * Composes the project properties panel from three child view models: device information, property
 * grid and the project device list, all built on the same model. Refresh tears everything down
 * through Reset, creates fresh children, refreshes each, and then subscribes to locale changes and
 * change tracking. Both of those events only re-raise notifications for the three child properties
 * so the view re-reads them; they do not rebuild the children. Reset removes both subscriptions,
 * resets the children and sets them to null. Dispose calls Reset so the handler and observer
 * registration are removed before the base dispose.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

[Hosting(HostingScope.LocalObject)]
internal class ProjectPropertiesMasterViewModel : ViewModelBase, IObserver, IPropertiesPresenter
{
    private readonly PropertiesPresenterMetaInfos _metaInfos;
    private readonly IKeyboardService _keyboardService;
    private readonly ProjectDevicePropertiesModel _projectDevicePropertiesModel;

    /// <summary>
    /// Children are typed as ViewModelBase because the master only calls Refresh and Reset on them
    /// and binds them by property.
    /// </summary>
    private ViewModelBase _projectDeviceInformationViewModel;
    private ViewModelBase _projectDevicePropertiesProjectViewModel;
    private ViewModelBase _projectDevicePropertyGridViewModel;

    public ProjectPropertiesMasterViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, PropertiesPresenterMetaInfos metaInfos, IKeyboardService keyboardService)
    {
        _metaInfos = metaInfos;
        _projectDevicePropertiesModel = projectDevicePropertiesModel;

        _keyboardService = keyboardService;
    }

    public ViewModelBase ProjectDeviceInformationViewModel
    {
        get { return _projectDeviceInformationViewModel; }
        set
        {
            _projectDeviceInformationViewModel = value;
            OnPropertyChanged("ProjectDeviceInformationViewModel");
        }
    }

    public ViewModelBase ProjectDevicePropertiesProjectViewModel
    {
        get { return _projectDevicePropertiesProjectViewModel; }
        set
        {
            _projectDevicePropertiesProjectViewModel = value;
            OnPropertyChanged("ProjectDevicePropertiesProjectViewModel");
        }
    }

    public ViewModelBase ProjectDevicePropertyGridViewModel
    {
        get { return _projectDevicePropertyGridViewModel; }
        set
        {
            _projectDevicePropertyGridViewModel = value;
            OnPropertyChanged("ProjectDevicePropertyGridViewModel");
        }
    }

    /// <summary>
    /// The culture argument is not used; a locale change only re-raises the child property
    /// notifications so their bindings are evaluated again.
    /// </summary>
    private void OnLocaleTextChanged(CultureInfo newCultureInfo)
    {
        RefreshProperties();
    }

    private void RefreshProperties()
    {
        OnPropertyChanged("ProjectDevicePropertiesProjectViewModel");
        OnPropertyChanged("ProjectDevicePropertyGridViewModel");
        OnPropertyChanged("ProjectDeviceInformationViewModel");
    }

    public new void ObserverSubjectUpdated(object sender, object arg)
    {
        RefreshProperties();
    }

    public override void Refresh()
    {
        // Reset comes first so that a second Refresh removes the earlier TextChanged handler and
        // observer registration before adding them again, and resets the old children before
        // replacing them.
        Reset();

        ProjectDeviceInformationViewModel = new ProjectDeviceInformationViewModel(_projectDevicePropertiesModel, _keyboardService);
        ProjectDevicePropertyGridViewModel = new ProjectDevicePropertyGridViewModel(_projectDevicePropertiesModel, _metaInfos, _keyboardService);
        // The summary item is passed twice, inside the model and as the current item whose lock
        // state the device list child reads.
        ProjectDevicePropertiesProjectViewModel = new ProjectDevicePropertiesProjectViewModel(_projectDevicePropertiesModel, _projectDevicePropertiesModel.SummaryItem, _metaInfos);

        ProjectDeviceInformationViewModel.Refresh();
        // Refreshing the grid child builds its container and attaches it to change tracking on its
        // own, separately from the master.
        ProjectDevicePropertyGridViewModel.Refresh();
        ProjectDevicePropertiesProjectViewModel.Refresh();

        RefreshProperties();
        // Subscriptions come last, after all three children are set, mirroring Reset, which
        // removes them first.
        _projectDevicePropertiesModel.LocaleText.TextChanged += OnLocaleTextChanged;
        _projectDevicePropertiesModel.ChangeTracking.Manager.Attach(this);
    }

    public override void Reset()
    {
        _keyboardService?.ResetFocus();
        _projectDevicePropertiesModel.ChangeTracking.Manager.Detach(this);
        _projectDevicePropertiesModel.LocaleText.TextChanged -= OnLocaleTextChanged;
        // Children are reset before being set to null, so the grid child detaches from change
        // tracking before it is dropped.
        ProjectDevicePropertiesProjectViewModel?.Reset();
        ProjectDevicePropertyGridViewModel?.Reset();
        ProjectDeviceInformationViewModel?.Reset();
        ProjectDevicePropertiesProjectViewModel = null;
        ProjectDevicePropertyGridViewModel = null;
        ProjectDeviceInformationViewModel = null;
    }

    public override void Dispose()
    {
        // Without this Reset, the model's LocaleText and change tracking manager would still
        // reference this object after disposal.
        Reset();
        base.Dispose();
    }
}
