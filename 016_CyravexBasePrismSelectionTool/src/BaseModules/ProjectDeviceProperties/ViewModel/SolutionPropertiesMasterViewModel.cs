/*
 * Composes the solution properties panel from three child view models: solution properties, device
 * information and the project device list, all built on the same model. Refresh calls Reset,
 * creates and refreshes fresh children, and then subscribes to locale changes and change tracking.
 * Both events only re-raise notifications for the three child properties and never rebuild the
 * children. Reset removes the subscriptions, resets the children and sets them to null.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

[Hosting(HostingScope.LocalObject)]
internal class SolutionPropertiesMasterViewModel : ViewModelBase, IPropertiesPresenter, IObserver
{
    private readonly PropertiesPresenterMetaInfos _metaInfos;
    private readonly IKeyboardService _keyboardService;
    private readonly ProjectDevicePropertiesModel _projectDevicePropertiesModel;

    private ViewModelBase _projectDeviceInformationViewModel;
    private ViewModelBase _projectDevicePropertiesProjectViewModel;
    /// <summary>
    /// Holds the solution-specific child, which takes the place of the property grid used by the
    /// project master.
    /// </summary>
    private ViewModelBase _solutionPropertiesViewModel;

    public SolutionPropertiesMasterViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, PropertiesPresenterMetaInfos metaInfos, IKeyboardService keyboardService)
    {
        _projectDevicePropertiesModel = projectDevicePropertiesModel;
        _metaInfos = metaInfos;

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

    public ViewModelBase SolutionPropertiesViewModel
    {
        get { return _solutionPropertiesViewModel; }
        set
        {
            _solutionPropertiesViewModel = value;
            OnPropertyChanged("SolutionPropertiesViewModel");
        }
    }

    /// <summary>
    /// The culture is ignored; the handler only re-raises the child property notifications.
    /// </summary>
    private void OnLocaleTextChanged(CultureInfo newCultureInfo)
    {
        RefreshProperties();
    }

    private void RefreshProperties()
    {
        OnPropertyChanged("SolutionPropertiesViewModel");
        OnPropertyChanged("ProjectDeviceInformationViewModel");
        OnPropertyChanged("ProjectDevicePropertiesProjectViewModel");
    }

    public new void ObserverSubjectUpdated(object sender, object arg)
    {
        RefreshProperties();
    }

    public override void Reset()
    {
        _projectDevicePropertiesModel.LocaleText.TextChanged -= OnLocaleTextChanged;
        _projectDevicePropertiesModel.ChangeTracking.Manager.Detach(this);
        // The null-conditional calls skip children that were never created, as on the first
        // Refresh.
        SolutionPropertiesViewModel?.Reset();
        ProjectDeviceInformationViewModel?.Reset();
        ProjectDevicePropertiesProjectViewModel?.Reset();
        SolutionPropertiesViewModel = null;
        ProjectDeviceInformationViewModel = null;
        ProjectDevicePropertiesProjectViewModel = null;
    }

    public override void Refresh()
    {
        // Reset first, so repeated refreshes do not stack a second TextChanged handler and the old
        // children are reset before being replaced.
        Reset();

        SolutionPropertiesViewModel = new SolutionPropertiesViewModel(_projectDevicePropertiesModel, _keyboardService);
        ProjectDeviceInformationViewModel = new ProjectDeviceInformationViewModel(_projectDevicePropertiesModel, _keyboardService);
        // The device list child gets SummaryItem as its current item. If SummaryItem is not a
        // Project, its device query receives null through the "as Project" cast.
        ProjectDevicePropertiesProjectViewModel = new ProjectDevicePropertiesProjectViewModel(_projectDevicePropertiesModel, _projectDevicePropertiesModel.SummaryItem, _metaInfos);

        // Each child is refreshed only after all three properties are set.
        SolutionPropertiesViewModel.Refresh();
        ProjectDeviceInformationViewModel.Refresh();
        ProjectDevicePropertiesProjectViewModel.Refresh();

        RefreshProperties();
        _projectDevicePropertiesModel.LocaleText.TextChanged += OnLocaleTextChanged;
        // Once attached, every tracked change calls ObserverSubjectUpdated, which re-raises the
        // three child notifications without rebuilding the children.
        _projectDevicePropertiesModel.ChangeTracking.Manager.Attach(this);
    }
}
