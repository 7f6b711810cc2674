/*
 * Backs the project part of the properties panel. It builds one row per device of the project held
 * in the model's SummaryItem and offers commands to add a device, migrate the project and select a
 * device by double-click. The constructor sets the two visibility flags before it builds the
 * commands and the list, because InitDeviceList reads ShowDeviceList. Refresh disposes and clears
 * the current rows, then rebuilds them into a new collection instance. It raises a change
 * notification for DeviceOverviewItems so the view picks up the new instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

[Hosting(HostingScope.LocalObject)]
internal class ProjectDevicePropertiesProjectViewModel : ViewModelBase
{
    private readonly Identifiable _currentItem;
    private readonly ProjectDevicePropertiesModel _projectDevicePropertiesModel;
    private DeviceOverviewItemViewModel _selectedDeviceItem;

    public ProjectDevicePropertiesProjectViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, Identifiable currentItem, PropertiesPresenterMetaInfos metaInfos)
    {
        // These flags must be set before InitDeviceList runs in the constructor, since it uses
        // ShowDeviceList to decide whether to query the solution graph at all.
        ShowAdditionalActions = !metaInfos.DisableAdditionalActions;
        ShowDeviceList = !metaInfos.DisableDeviceList;

        _projectDevicePropertiesModel = projectDevicePropertiesModel;
        _currentItem = currentItem;

        CreateCommands();
        InitDeviceList();
    }

    public ObservableCollection<DeviceOverviewItemViewModel> DeviceOverviewItems { get; private set; }
    public DelegateCommand<DeviceOverviewItemViewModel> DoubleClickOnDeviceCommand { get; private set; }

    public bool IsLocked
    {
        // Locking is judged on the item passed to the constructor, not on the model's SummaryItem,
        // though both master view models in this document pass the same object.
        get { return IdentifiableHelper.IsCurrentItemLocked(_currentItem); }
    }

    public bool IsMigratable
    {
        get
        {
            // Migration only applies to projects; for a device or any other summary item this
            // returns false without building the wizard command.
            if (_projectDevicePropertiesModel.SummaryItem is not Project)
            {
                return false;
            }
            // Builds a throwaway wizard command only to ask whether it could run now;
            // OnMigrateProjectCommandExecute builds the same command again to run it.
            return new ShowMigrationWizardCommand { Identifiable = _projectDevicePropertiesModel.SummaryItem as Project }.CanExecute(null);
        }
    }

    public DelegateCommand MigrateProjectCommand { get; set; }

    public DelegateCommand NewDeviceCommand { get; private set; }

    public DeviceOverviewItemViewModel SelectedDeviceItem
    {
        get { return _selectedDeviceItem; }
        set
        {
            _selectedDeviceItem = value;
            OnPropertyChanged("SelectedDeviceItem");
        }
    }

    public bool ShowAdditionalActions { get; }
    public bool ShowDeviceList { get; }

    private void CreateCommands()
    {
        NewDeviceCommand = new DelegateCommand(OnNewDeviceCommandExecute);
        DoubleClickOnDeviceCommand = new DelegateCommand<DeviceOverviewItemViewModel>(OnDoubleClickOnDeviceCommandExecute);
        MigrateProjectCommand = new DelegateCommand(OnMigrateProjectCommandExecute);
    }

    /// <summary>
    /// Each row shares the model's product service and solution graph rather than getting its own.
    /// </summary>
    private DeviceOverviewItemViewModel CreateOverviewItem(Device device)
    {
        IProductService productService = _projectDevicePropertiesModel.ProductService;
        ISolutionGraph solutionGraph = _projectDevicePropertiesModel.SolutionGraph;
        return new DeviceOverviewItemViewModel(device, productService, solutionGraph);
    }

    private void InitDeviceList()
    {
        if (ShowDeviceList)
        {
            // SummaryItem goes through "as Project", so a summary item that is not a project
            // reaches GetDevices as null. Select is lazy, so rows are created when the
            // ObservableCollection constructor enumerates them.
            IEnumerable<DeviceOverviewItemViewModel> deviceContainers = _projectDevicePropertiesModel.SolutionGraph.GetDevices(_projectDevicePropertiesModel.SummaryItem as Project).Select(CreateOverviewItem);
            DeviceOverviewItems = new ObservableCollection<DeviceOverviewItemViewModel>(deviceContainers);
        }
        else
        {
            // An empty collection is still assigned when the list is hidden, so bindings and
            // Refresh do not see null after construction.
            DeviceOverviewItems = new ObservableCollection<DeviceOverviewItemViewModel>();
        }
    }

    private void OnDoubleClickOnDeviceCommandExecute(DeviceOverviewItemViewModel item)
    {
        // A double-click with no row under it arrives as null and is ignored, as is a row without
        // a device.
        if (item == null)
        {
            return;
        }
        Device device = item.Device;
        if (device != null)
        {
            // Selection goes through the state machine client, not SelectedDeviceItem, so a
            // double-click changes the selection held by the state machine client rather than only
            // the highlighted row.
            _projectDevicePropertiesModel.StateMachineClientBusiness.SelectDevice(device);
        }
    }

    private void OnMigrateProjectCommandExecute()
    {
        new ShowMigrationWizardCommand { Identifiable = _projectDevicePropertiesModel.SummaryItem as Project }.Execute(null);
    }

    private void OnNewDeviceCommandExecute()
    {
        new ShowNewDeviceCommand { Project = _projectDevicePropertiesModel.SummaryItem as Project }.Execute(null);
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshCommands();
        if (DeviceOverviewItems != null)
        {
            // Rows are disposed before the clear because they are dropped and rebuilt below;
            // disposing after the clear would no longer reach them.
            DeviceOverviewItems.ForEach(delegate(DeviceOverviewItemViewModel item) { item.Dispose(); });
            DeviceOverviewItems.Clear();
        }
        // InitDeviceList assigns a new collection instance, which the view only sees through the
        // notification that follows.
        InitDeviceList();

        OnPropertyChanged("DeviceOverviewItems");
    }

    private void RefreshCommands()
    {
        // The null-conditional calls let this run even if the commands were not yet created.
        MigrateProjectCommand?.RaiseCanExecuteChanged();
        NewDeviceCommand?.RaiseCanExecuteChanged();
        DoubleClickOnDeviceCommand?.RaiseCanExecuteChanged();
    }
}
