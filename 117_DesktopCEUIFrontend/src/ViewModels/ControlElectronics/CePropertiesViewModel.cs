/*
 * View model for the control electronics properties page. The constructor builds a
 * CePropertiesController, mirrors the controller's motion controllers into a bindable list with
 * the assigned CPU selected, and hosts a PropertiesItemsViewModel for the group's property items.
 * Initialize subscribes to DataChange, which rebuilds the list, and to StartConfigStateChanged,
 * which blocks or releases user input and shows an error box on failure. The _updating flag is
 * shared between the list rebuild and the selection setter, so a programmatic selection during a
 * rebuild does not reassign the CPU. Deinitialize removes both subscriptions.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.CE.UI.Backend.ControlElectronicsControllers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Models;
using Desktop.Common.UI.Frontend.ViewModels;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Base.GuidPool;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using SizerLogger = Siemens.Sizer.Logging.Interfaces.ISizerLogger;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlElectronics;

public sealed class CePropertiesViewModel : NavigatableViewModelBase, IRefreshable
{
    private CePropertiesController _propertiesController;

    private ObservableCollection<MotionControlModel> _motionControls;

    /// <summary>
    /// Index into _motionControls; -1 means no selection and is never used to look up an item.
    /// </summary>
    private int _selectedMotionControlIndex;

    private readonly ISizerPluginPopUpService _popUpService;

    /// <summary>
    /// True only while UpdateMotionControlList runs; it suppresses the AssignCpu call in the
    /// selection setter.
    /// </summary>
    private bool _updating;

    /// <summary>
    /// Gets or sets selected motion control item. The changed is only notified to the controller, if no updates are ongoing.
    /// </summary>
    public int SelectedMotionControlIndex
    {
        get { return _selectedMotionControlIndex; }
        set
        {
            // The value is stored and notified before the lookup, so a non-negative index must be
            // below _motionControls.Count or the indexer throws.
            SetProperty(ref _selectedMotionControlIndex, value);

            if (value > -1)
            {
                var newId = _motionControls[_selectedMotionControlIndex].Id;
                // Skipped when the selected id already equals the assigned CPU, for example when
                // the current item is selected again, and skipped during a rebuild.
                if (_propertiesController.AssignedCPUId != newId && !_updating)
                {
                    _propertiesController.AssignCpu(newId);
                }
            }
        }
    }

    /// <summary>
    /// Motion control elements. Update only via SetMotionControls().
    /// </summary>
    public ObservableCollection<MotionControlModel> MotionControls
    {
        get
        {
            return _motionControls;
        }
        set
        {
            SetProperty(ref _motionControls, value);
        }
    }

    public PropertiesItemsViewModel PropertiesItemsViewModel { get; }

    public CePropertiesViewModel(IProject project, IChangeObserver changeObserver, IControlElectronicsGroup controlElectronics, ISizerGlobalization sizerGlobalization, ISizerNavigator sizerNavigator, IConfigurator configurator, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService, ISizerPluginPopUpService popUpService, IControlUnitConfigFactory controlUnitConfigFactory, IControlUnitConfigInputBuilderFactory configInputBuilderFactory, SizerLogger logger, IPropertiesItemProvider propertiesItemProvider, ISizerNavigationService sizerNavigationService)
        : base(controlElectronics, sizerNavigator, SizerModule.ControlElectronicsProperties)
    {
        _popUpService = popUpService;
        _propertiesController = new CePropertiesController(changeObserver, project, controlElectronics, sizerGlobalization, configurator, startConfigurationService, controlUnitConfigFactory, configInputBuilderFactory, logger);
        UpdateMotionControlList();
        // The filter accepts every properties item except those of the 24 V device type, so those
        // items never appear in this list.
        PropertiesItemsViewModel = new PropertiesItemsViewModel(sizerNavigationService, propertiesItemProvider, ((IReadOnlyIdentifiable)controlElectronics).Id, (GroupPropertiesItem item) => item.TypeId != Guids4Plugin.Ce24VDeviceTypeId.ToString());
    }

    private void UpdateMotionControlList()
    {
        // Set before the selection is restored below, so setting SelectedMotionControlIndex does
        // not call AssignCpu back on the controller.
        _updating = true;
        var selectedCpuId = _propertiesController.AssignedCPUId;
        var motionControls = _propertiesController.MotionControllers.Select(x =>
            new MotionControlModel
            {
                Id = x.MotionControlID,
                Name = x.Name
            })
            .ToList();
        // 1st: Assign the motion control
        MotionControls = new ObservableCollection<MotionControlModel>(motionControls);

        // Reset selected motion control
        var selected = motionControls.Find(x => x.Id == selectedCpuId);
        // When no motion controller matches the assigned CPU, the selected index is left
        // unchanged.
        if (selected != null)
        {
            // Example: for controllers A, B and C with B assigned, the index becomes 1, and the
            // setter sees _updating and does not call AssignCpu.
            SelectedMotionControlIndex = motionControls.ToList().IndexOf(selected);
        }
        _updating = false;

    }

    /// <summary>
    /// Called after construction of the view model. Sets up the properties controller.
    /// </summary>
    public override void Initialize()
    {
        // The controller is initialized before the handlers are attached, so events it raises
        // synchronously inside its own Initialize do not reach this view model.
        _propertiesController.Initialize();
        _propertiesController.DataChange += OnDataChanged;
        _propertiesController.StartConfigStateChanged += OnStartConfigStateChanged;
    }

    /// <summary>
    /// Unregisters the data change event.
    /// </summary>
    public override void Deinitialize()
    {
        if (_propertiesController == null)
        {
            // Control Electronics can be deleted. Therefore the class is already deinitialized on removal.
            // Removing does not delete the view model and sometimes ui close triggers Deinitialize
            return;
        }
        _propertiesController.Deinitialize();
        _propertiesController.DataChange -= OnDataChanged;
        _propertiesController.StartConfigStateChanged -= OnStartConfigStateChanged;
    }

    private void OnStartConfigStateChanged(object sender, System.EventArgs e)
    {
        // The state is read from the sender; if the sender is not a CePropertiesController, the
        // value is null and no case matches. A null _popUpService turns every call below into a
        // no-op.
        switch ((sender as CePropertiesController)?.StartConfigState)
        {
            case var state when state == SearchServiceState.ServiceIsRunning:
                // User input stays blocked until the search reports failure or success; both paths
                // release it.
                _popUpService?.BlockUserInput();
                break;
            case var state when state == SearchServiceState.ServiceFailed:
                _popUpService?.ShowMessageBox(new SizerMessageBoxDefinition
                {
                    FooterButtons = SizerMessageBoxFooterButtons.Ok,
                    Icon = SizerMessageBoxIcons.Error,
                    Message = "ID_ConfigurationErrorCpuStartMassage",
                    Title = "ID_ConfigurationErrorMessageBoxTitle"
                });
                _popUpService?.ReleaseUserInput();
                break;
            case var state when state == SearchServiceState.ServiceSucceeded:
                _popUpService?.ReleaseUserInput();
                break;

        }
    }

    /// <summary>
    /// Every data change rebuilds the whole list and replaces the collection instance instead of
    /// editing it in place.
    /// </summary>
    public void OnDataChanged(object sender, System.EventArgs e)
    {
        UpdateMotionControlList();
    }


    public void Refresh()
    {
        // Refresh only reaches the properties items; the motion control list is rebuilt only
        // through DataChange.
        PropertiesItemsViewModel.Refresh();
    }
}
