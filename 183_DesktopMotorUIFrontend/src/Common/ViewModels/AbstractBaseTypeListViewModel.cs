using System;
using System.Globalization;
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Annotations;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Shared.Motor.DomainModel.Enums;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Siemens.Sizer.Logging.Interfaces;

using JetBrains.Annotations;
namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{
    /// <summary>
    /// Shared base for suitable-motor lists; derived classes must assign _baseTypeListController
    /// before the members that read it without a null check are used.
    /// </summary>
    public abstract class AbstractBaseTypeListViewModel<TFindSuitableService, TInput, TResult, TBaseTypeData> :
        BaseTypeListViewModelBase<BaseTypeListItemViewModel>
        where TFindSuitableService : IServiceBase<TInput, TResult>
        where TInput : class
    {
        #region attributes

        #region StartConfigurationControllerStateMachine

        /// <summary>
        /// completely executes the service that is initiated by the SearchCriteria Page ("Select motor" button).
        /// </summary>
        protected ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> StartConfigurationControllerStateMachine;

        /// <summary>
        /// Strategy paired with StartConfigurationControllerStateMachine for starting configuration
        /// of the chosen motor.
        /// </summary>
        protected Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> StartConfigurationControllerStrategy;

        #endregion StartConfigurationControllerStateMachine

        #region FindSuitableMotorsControllerStateMachine

        /// <summary>
        /// completely executes the service that handles the selection of motors/gearboxes/...
        /// </summary>
        protected ControllerStateMachine<TFindSuitableService, TInput, TResult> FindSuitableMotorsControllerStateMachine;

        /// <summary>
        /// Strategy paired with FindSuitableMotorsControllerStateMachine for the suitable-motor
        /// search.
        /// </summary>
        protected AbstractSuitableMotorControllerStrategy<TInput, TResult> SuitableMotorsControllerStrategy;

        /// <summary>
        /// Read by most members here; only IsDataAvailable and IsAnyMotorBaseTypeSelected tolerate
        /// it being null.
        /// </summary>
        protected AbstractBaseTypeListController<TInput, TResult, TBaseTypeData> _baseTypeListController;

        #endregion FindSuitableMotorsControllerStateMachine

        #endregion attributes

        #region properties

        [UsedImplicitly]
        public abstract bool HasGear { get; }

        /// <summary>
        /// Using Popup of Sizer Plugin framework
        /// </summary>
        protected ISizerPluginPopUpService PluginPopupService { get; }

        /// <summary>
        /// input service for the configuration
        /// </summary>
        protected IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }

        /// <summary>
        /// input service for all suitable motors
        /// </summary>
        protected TFindSuitableService FindSuitableMotors { get; }

        /// <summary>
        /// Checks if data of base type list is available.
        /// </summary>
        protected bool IsDataAvailable
        {
            // False when the controller or its data is null, or when the data has no entries.
            get
            {
                   return _baseTypeListController?.SuitableMotorData != null &&
                           _baseTypeListController.SuitableMotorData.Count() != 0;
            }
        }

        /// <summary>
        /// Falls back to the thread's current culture when no globalization service was injected.
        /// </summary>
        public CultureInfo CultureInfo => Globalization == null ? CultureInfo.CurrentCulture : Globalization.GetCurrentCulture();
        
        protected AbstractBaseTypeListViewModel( IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService,
                                                 IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> getGearboxSeriesFilterService,
                                                IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
                                                IAxis axis,
                                                IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            IStatisticService statisticService,
            ISizerPluginPopUpService pluginPopupService,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            TFindSuitableService findSuitableMotors,
            ISizerLogger logger) :
            base(axis, changeObserver, globalization, statisticService, navigationService, moduleNameResolver, logger)
        {
            this.StartConfiguration = startConfiguration;
            this.FindSuitableMotors = findSuitableMotors;
            this.GetProductSeriesFilter = getMotorSeriesFilterService;
            this.GetGearboxSeriesFilter = getGearboxSeriesFilterService;
            this.PluginPopupService = pluginPopupService;
        }

        protected IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> GetProductSeriesFilter { get; }

        protected IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> GetGearboxSeriesFilter { get; }

        #endregion properties

        #region methods

        /// <summary>
        /// Copies the controller's search progress into Progress on each progress notification.
        /// </summary>
        [UsedImplicitly]
        protected void OnProgressChanged(object sender, EventArgs e)
        {
            this.Progress = _baseTypeListController.SuitableMotorProgress;
        }

        /// <summary>
        /// Maps the start-configuration state onto user input blocking and the select button; other
        /// states leave both unchanged.
        /// </summary>
        protected void OnStartConfigurationStateChanged(object sender, EventArgs e)
        {
            switch (GetStartConfigurationState())
            {
                case SearchServiceState.ServiceSucceeded:
                    // Input stays blocked after success only when a base type is actually
                    // selected.
                    if (_selectedMotorBaseType != null)
                        this.PluginPopupService.BlockUserInput();

                    break;
                case SearchServiceState.ServiceFailed:
                    // The title and message are resource IDs, not display text.
                    this.PluginPopupService.ShowMessageBox(new SizerMessageBoxDefinition
                    {
                        FooterButtons = SizerMessageBoxFooterButtons.Ok,
                        Icon = SizerMessageBoxIcons.Warning,
                        Title = "ID_ConfigurationErrorMessageBoxTitle",
                        Message = "ID_ConfigurationErrorSelectBaseTypeMessage"
                    });
                    // Error and None both unblock input and re-enable the select button so the
                    // user can try again.
                    this.PluginPopupService.ReleaseUserInput();
                    this.SelectMotorButtonIsEnabled = true;

                    break;
                case SearchServiceState.Initial:
                    this.PluginPopupService.ReleaseUserInput();
                    this.SelectMotorButtonIsEnabled = true;

                    break;
            }
        }

        #region AbstractBaseTypeListViewModelBase

        protected override int GetSuitableMotorActiveFilterCount() => _baseTypeListController.SuitableMotorActiveFilterCount;

        protected override void SetBaseTypeListSortingCriteria(SortingCriteria value)
        {
            _baseTypeListController.SetBaseTypeListSortingCriteria(value);
        }

        /// <summary>
        /// Despite the name, this is true whenever any suitable motor data exists, and false when
        /// the controller or data is null.
        /// </summary>
        protected override bool IsAnyMotorBaseTypeSelected() => _baseTypeListController?.SuitableMotorData?.Any() ?? false;

        protected override SearchServiceState GetFindSuitableMotorsState() => _baseTypeListController.FindSuitableMotorsState;

        protected override int GetSuitableMotorProgress() => _baseTypeListController.SuitableMotorProgress;

        #endregion AbstractBaseTypeListViewModelBase

        #endregion methods

        #region getter/setter

        protected override SortingCriteria GetBaseTypeListSortingCriteria() => _baseTypeListController.GetBaseTypeListSortingCriteria();

        public override NavigationInformation GetNavigationInformation()
        {
            return _baseTypeListController.NavigationInformation;
        }

        public SearchServiceState GetStartConfigurationState()
        {
            return _baseTypeListController.StartConfigurationState;
        }

        #endregion getter/setter
    }
}
