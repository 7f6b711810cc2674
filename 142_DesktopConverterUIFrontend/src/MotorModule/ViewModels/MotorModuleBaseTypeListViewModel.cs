/*
 * Presents the motor modules that suit the current axis as a list and lets the user pick one. The
 * constructor builds one MotorModuleSuitableSolutionsControllerStrategy and shares it between the
 * base-class property, the list controller and the find-suitable state machine. A search result
 * therefore reaches OnBaseTypesChanged, which turns each motor-module solution into a
 * MotorModuleBaseType4UI row. Running the select command on a row looks up the matching solution
 * and hands it to SetBaseTypeController. InitializeVM must run before results, filter counts or
 * axis-name changes reach this view model, and DeinitializeVM detaches the same handlers. Dispose
 * releases only the two state machines.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.MotorModule.Models;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    public class MotorModuleBaseTypeListViewModel : BaseBaseTypeListViewModel, IDisposable
    {
        /// <summary>
        /// Runs the find-suitable-motor-modules service through the shared strategy. It is
        /// initialized, deinitialized and disposed together with the start-configuration state
        /// machine.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>,
                                       FindSuitableMotorModulesInput,
                                       FindSuitableMotorModulesResult
                                      > _suitableSolutionsControllerStrategy;

        /// <summary>
        /// Applies a chosen solution to the axis; see OnSelectCommandExecute.
        /// </summary>
        private readonly SetBaseTypeController _setBaseTypeController;
        /// <summary>
        /// Raises AssignedAxisNameChanged, which writes axis names onto list rows, and is asked to
        /// refresh those names after each list rebuild.
        /// </summary>
        private readonly AxisNameController _axisNameController;

        private MotorModuleBaseType4UI _selectedBaseType;

        /// <summary>
        /// Runs the start-configuration service with the same StartConfigurationControllerStrategy
        /// instance that SetBaseTypeController receives, so both work on one strategy.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                                       StartConfigurationInput,
                                       StartConfigurationResult
                                      > _motorModuleStartConfigurationStrategy;
        /// <summary>
        /// Mirrors the strategy's ActiveFilterCount and is written only by
        /// OnActiveFilterCountChanged.
        /// </summary>
        private int _activeFilterCount;
        private bool _filterIsVisible;
        private MotorModuleFilterViewModel _filterViewModel;
        /// <summary>
        /// Takes a device id string as its parameter and opens that motor module's dimensioning
        /// view; see OnGotoMotorModuleOfAxisCommandExecute.
        /// </summary>
        public ICommand GotoMotorModuleOfAxis { get; }

        public MotorModuleBaseType4UI SelectedBaseType
        {
            get { return this._selectedBaseType; }
            set
            {
                // The side effects run only when the value actually changes. The select command
                // re-evaluates its can-execute, which depends on a selection being present, and
                // listeners receive the new selection, which is null after ClearSelection.
                if (this.SetProperty(ref this._selectedBaseType, value))
                {
                    ((DelegateCommand)this.SelectCommand).RaiseCanExecuteChanged();

                    MotorModuleSelectionChanged?.Invoke(this, new BasetypeSelectionChangedEventArgs(this._selectedBaseType));
                }
            }
        }

        public int ActiveFilterCount
        {
            get { return this._activeFilterCount; }
            set { this.SetProperty(ref this._activeFilterCount, value); }
        }

        public bool FilterIsVisible
        {
            get { return this._filterIsVisible; }
            set { this.SetProperty(ref this._filterIsVisible, value); }
        }

        public MotorModuleFilterViewModel FilterViewModel
        {
            get { return _filterViewModel; }
            set { this.SetProperty(ref _filterViewModel , value); }
        }

        public event EventHandler MotorModuleSelectionChanged;

        public MotorModuleBaseTypeListViewModel(IChangeObserver changeObserver,
                                                IAxis axis,
                                                ISizerGlobalization globalization,
                                                IStatisticService statisticService,
                                                IServiceBase<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult> findSuitableMotorModules,
                                                IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
                                                IAxisDataForMMFactory axisDataForMotorModulesFactory,
                                                IMotorModuleDataFactory motorModuleDataFactory,
                                                IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
                                                ISizerPluginPopUpService pluginPopupService,
                                                ISizerNavigationService navigationService,
                                                ISizerModuleNameResolver moduleNameResolver,
                                                IReadOnlyProject project,
                                                IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> getMotorModuleDetails,
                                                IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService,
                                                AxisNameController axisNameController,
                                                IConfigInputBuilderFactory configInputBuilderFactory,
                                                IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
                                                IMotorModuleInputFactory inputFactory,
                                                ISizerLogger logger) : base(globalization, statisticService, pluginPopupService, navigationService, moduleNameResolver)
        {
            // The strategy is stored in the base-class property and then cast back to its concrete
            // type below and in OnActiveFilterCountChanged. Those casts depend on this property
            // still holding this instance.
            this.SuitableSolutionsControllerStrategy = new MotorModuleSuitableSolutionsControllerStrategy(changeObserver,
                                                                                                          axis,
                                                                                                          axisDataForMotorModulesFactory,
                                                                                                          motorModuleDataFactory,
                                                                                                          dimensioningSpecificationsFactory,
                                                                                                          motorData4ConverterDimensioningFactory,
                                                                                                          project);

            // The list controller gets the same strategy instance as the state machine below, so
            // both act on one strategy's state.
            this.BaseTypeListController = new MotorModuleBaseTypeListController(changeObserver,
                                                                                axis,
                                                                                (MotorModuleSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy);

            _axisNameController = axisNameController;

            _suitableSolutionsControllerStrategy = new ControllerStateMachine<IServiceBase<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>,
                                       FindSuitableMotorModulesInput,
                                       FindSuitableMotorModulesResult
                                      >(findSuitableMotorModules, (MotorModuleSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy, logger);

            // Built with the culture that is current at construction and shared by
            // SetBaseTypeController and the start-configuration state machine.
            var startconfigurationStrategy = new StartConfigurationControllerStrategy(axis, configInputBuilderFactory, globalization.GetCurrentCulture());
            _setBaseTypeController = new SetBaseTypeController(changeObserver,
                                                               axis,
                                                               startconfigurationStrategy,
                                                               getMotorModuleDetails,
                                                               project,
                                                               inputFactory,
                                                               logger);

            _motorModuleStartConfigurationStrategy = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                                       StartConfigurationInput,
                                       StartConfigurationResult
                                      >(startConfiguration, startconfigurationStrategy, logger);

            this.DeviceType = ProductType.MotorModule;
            this.IsFilterLinkVisible = true;
            this.FilterViewModel = new MotorModuleFilterViewModel(changeObserver,
                                                                  axis,
                                                                  globalization,
                                                                  seriesFilterService);

            // The parameter is typed object, and execution ignores anything that is not a
            // non-empty string.
            this.GotoMotorModuleOfAxis = new DelegateCommand<object>(this.OnGotoMotorModuleOfAxisCommandExecute);
        }

        /// <summary>
        /// Handlers are attached before the state machines, controllers and filter view model are
        /// initialized, so changes raised during their initialization are not missed.
        /// </summary>
        protected override void InitializeVM()
        {
            ((MotorModuleBaseTypeListController)BaseTypeListController).ActiveFilterCount += this.OnActiveFilterCountChanged;
            _axisNameController.AssignedAxisNameChanged += _assignedAxisNameController_AssignedAxisNameChanged;

            _suitableSolutionsControllerStrategy.Initialize();
            this._setBaseTypeController.Initialize();
            _motorModuleStartConfigurationStrategy.Initialize();

            _filterViewModel.Initialize();
        }

        /// <summary>
        /// Mirrors InitializeVM by detaching the same two handlers and then deinitializing the same
        /// parts.
        /// </summary>
        protected override void DeinitializeVM()
        {
            ((MotorModuleBaseTypeListController)BaseTypeListController).ActiveFilterCount -= this.OnActiveFilterCountChanged;
            _axisNameController.AssignedAxisNameChanged -= _assignedAxisNameController_AssignedAxisNameChanged;

            _suitableSolutionsControllerStrategy.Deinitialize();
            this._setBaseTypeController.Deinitialize();
            _motorModuleStartConfigurationStrategy.Deinitialize();
            _filterViewModel?.Deinitialize();
        }

        /// <summary>
        /// Copies a reported axis name onto the row whose AssignedDeviceId equals the event's motor
        /// module id. It ignores events that are not DmmEventArgs, an empty id, and an id with no
        /// matching row, and it updates only the first matching row. The cast of each row holds
        /// because OnBaseTypesChanged fills BaseTypes only with MotorModuleBaseType4UI.
        /// </summary>
        private void _assignedAxisNameController_AssignedAxisNameChanged(object sender, EventArgs e)
        {
            if (e is DmmEventArgs args)
            {
                if (string.IsNullOrEmpty(args.MotorModuleId))
                {
                    return;
                }

                MotorModuleBaseType4UI? mm = (MotorModuleBaseType4UI?)BaseTypes.FirstOrDefault(baseType => ((MotorModuleBaseType4UI)baseType).AssignedDeviceId == args.MotorModuleId);
                if (mm == null)
                {
                    return;
                }

                mm.AxisName = args.AxisName;
            }
        }

        /// <summary>
        /// Rebuilds BaseTypes from the latest search result and skips solutions that are not
        /// MotorModuleBaseTypeData. With no result or an empty solution list, the list becomes
        /// empty and IsServoMotor keeps its previous value.
        /// </summary>
        protected override void OnBaseTypesChanged(object sender, EventArgs e)
        {
            if (this.BaseTypeListController is null)
            {
                return;
            }

            List<MotorModuleBaseType4UI> motorModuleBasetypes = new List<MotorModuleBaseType4UI>();
            if ((this.BaseTypeListController.FindSuitableSolutionsResult is not null) &&
                (this.BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions.Any()))
            {

                foreach (BaseBaseTypeData? item in this.BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions)
                {
                    if (item is MotorModuleBaseTypeData motorModuleBaseTypeData)
                    {
                        motorModuleBasetypes.Add(new MotorModuleBaseType4UI(motorModuleBaseTypeData,
                                                                            motorModuleBaseTypeData.OrderNumber,
                                                                            Globalization,
                                                                            Globalization.GetCurrentCulture()));
                    }
                }

                this.IsServoMotor = ((ConverterBaseResult)this.BaseTypeListController.FindSuitableSolutionsResult).IsServoSolution;
            }

            // Replaced as a whole even when empty, so rows from a previous result never remain.
            this.BaseTypes = new System.Collections.ObjectModel.ObservableCollection<BaseBasetype4UI>(motorModuleBasetypes.Cast<BaseBasetype4UI>());

            // Runs after the new rows exist, so axis names delivered through
            // AssignedAxisNameChanged can be matched to them.
            this._axisNameController.UpdateAssignedAxesNames();
        }

        protected override bool OnSelectCommandCanExecute()
        {
            return this.SelectedBaseType is not null;
        }

        public void ClearSelection()
        {
            this.SelectedBaseType = null;
        }

        /// <summary>
        /// Does nothing without a selection. Otherwise it disables the select button while the
        /// solution is applied and re-enables it afterwards.
        /// </summary>
        protected override void OnSelectCommandExecute()
        {
            if (this.SelectedBaseType is null)
            {
                return;
            }
            this.SelectButtonIsEnabled = false;

            // Dashes are stripped from the UI order number before comparing, e.g. "AB-12-3"
            // matches a solution numbered "AB123". The double-motor-module flag and the assigned
            // device id must also match, which tells apart rows that share an order number. If
            // nothing matches, no solution is set.
            BaseBaseTypeData? solution = this.BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions.FirstOrDefault(x => x.OrderNumber.Equals(SelectedBaseType.OrderNumber.Replace("-", string.Empty)) && ((MotorModuleBaseTypeData)x).IsAssignedDoubleMotorModule == this.SelectedBaseType.IsAssignedDoubleMotorModule && ((MotorModuleBaseTypeData)x).AssignedDeviceId == this.SelectedBaseType.AssignedDeviceId);

            if (solution is not null)
            {
                _setBaseTypeController.SetBaseTypeSolution(solution);
            }

            this.SelectButtonIsEnabled = true;
        }

        /// <summary>
        /// Ignores the event arguments and reads the current count from the shared strategy.
        /// </summary>
        private void OnActiveFilterCountChanged(object? sender, EventArgs e)
        {
            this.ActiveFilterCount = ((MotorModuleSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy).ActiveFilterCount;
        }

        /// <summary>
        /// Each execution flips the filter panel between shown and hidden.
        /// </summary>
        protected override void OnFilterCommandExecute()
        {
            this.FilterIsVisible = !this.FilterIsVisible;
        }

        /// <summary>
        /// Delegates clearing to the filter view model, which also writes the cleared filters to
        /// the adapter.
        /// </summary>
        protected override void OnDeleteAllFilterCommandExecute()
        {
            _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
        }

        /// <summary>
        /// Navigates only for a non-empty string parameter, resolving the target from
        /// SizerModule.MotorModuleDimension; null, empty or non-string parameters do nothing.
        /// </summary>
        protected void OnGotoMotorModuleOfAxisCommandExecute(object parameter)
        {
            string deviceId = parameter as string;
            if (deviceId is not null)
            {
                if (!String.IsNullOrEmpty(deviceId))
                {
                    this.NavigationService.Navigate(deviceId, this.ModuleNameResolver.ResolveFullName(SizerModule.MotorModuleDimension));
                }
            }
        }

        /// <summary>
        /// Releases only the two state machines; deinitialization is a separate step and is not
        /// triggered here.
        /// </summary>
        public void Dispose()
        {
            this._motorModuleStartConfigurationStrategy?.Dispose();
            this._suitableSolutionsControllerStrategy?.Dispose();
        }
    }
}
