/*
 * Abstract options view model that drives three configuration operations (get, change and reset),
 * each as a service plus a controller strategy run by its own ControllerStateMachine. Initialize
 * attaches this class's handlers to each strategy, builds the three state machines and starts them
 * only when IsAvailableInDatabase is true. Result events copy the sending strategy's configuration
 * into Config and rebuild the option collection. State events forward the strategy's state to the
 * popup service. Deinitialize detaches the handlers and stops the machines, so it must follow
 * Initialize, which creates the machines it uses.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.DataTypes;
using Microsoft.Practices.Prism.Commands;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public abstract class BaseOptionsViewModel : BaseOptionsViewModelBase
    {
        /// <summary>
        /// Each service is paired with the strategy of matching input and result types when its
        /// state machine is built in InitializeVm.
        /// </summary>
        protected readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfigurationService;
        protected readonly IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> ChangeConfigurationService;
        protected readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfigurationService;

        /// <summary>
        /// InitializeVm casts these to IControllerStrategy of the matching types, so an instance
        /// that does not implement that interface throws InvalidCastException there. They are also
        /// compared by reference to an event's sender to tell which operation reported.
        /// </summary>
        protected readonly IGetConfigurationControllerStrategy GetConfigurationControllerStrategy;
        protected readonly IChangeConfigurationControllerStrategy ChangeConfigurationControllerStrategy;
        protected readonly IResetOptionsControllerStrategy ResetOptionsControllerStrategy;

        /// <summary>
        /// The three state machines stay null until InitializeVm runs, and DeInitializeVm
        /// dereferences them without a check.
        /// </summary>
        protected ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>,
            GetConfigurationInput, GetConfigurationResult>
            GetConfigurationStateMachine;

        protected ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>,
            ChangeConfigurationInput, ChangeConfigurationResult>
            ChangeConfigurationStateMachine;

        protected ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult>
            ResetConfigurationStateMachine;

        /// <summary>
        /// May be null, in which case repairing the configuration does nothing.
        /// </summary>
        public IRepairConfigController RepairConfigController { get; }
        protected ISizerLogger Logger { get; }

        protected BaseOptionsViewModel(
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
            ISizerPluginPopUpService popupService,
            IExpanderStateStoreDevice expanderStateStoreDevice,
            IGetConfigurationControllerStrategy getConfigurationControllerStrategy,
            IChangeConfigurationControllerStrategy changeConfigurationControllerStrategy,
            IResetOptionsControllerStrategy resetOptionsControllerStrategy,
            IConfigHelpDataFactory configurationHelpFactory,
            CultureInfo cultureInfo,
            IRepairConfigController repairConfigController,
            ISizerLogger logger)
            : base(popupService, expanderStateStoreDevice, configurationHelpFactory, cultureInfo)
        {
            // Services and strategies are stored without null checks, but InitializeVm and
            // RaiseSelectionChanged dereference them directly.
            RepairConfigController = repairConfigController;

            // Both collections start empty here and are refilled by FillOptionCollection on every
            // result event.
            Options = new BindingList<OptionGroupViewModel>();
            Collection = new BindingList<OptionCollectionViewModel>();

            _cultureInfo = cultureInfo;

            GetConfigurationService = getConfigurationService;
            ChangeConfigurationService = changeConfigurationService;
            StartConfigurationService = startConfigurationService;

            GetConfigurationControllerStrategy = getConfigurationControllerStrategy;
            ChangeConfigurationControllerStrategy = changeConfigurationControllerStrategy;
            ResetOptionsControllerStrategy = resetOptionsControllerStrategy;
            Logger = logger;
        }


        /// <summary>
        /// Forwards the user's selection to the change strategy, which is expected to start the
        /// change-configuration run whose result later reaches OnServiceResultChanged.
        /// </summary>
        protected override void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
        {
            ChangeConfigurationControllerStrategy.RaiseSelectionChanged(affectedOption, changedOption);
        }

        protected override void ResetOptions()
        {
            // Unlike the other operations, a missing reset strategy is tolerated here and the call
            // is skipped.
            ResetOptionsControllerStrategy?.ResetOptions();
        }

        protected override void RepairConfig()
        {
            RepairConfigInstead();
        }

        /// <summary>
        /// Stops quietly if there is no repair controller or it yields no update controller.
        /// Otherwise it shows the modal update-article popup and passes the updated articles on
        /// only when the popup returns a result holding at least one of them; a null result or an
        /// empty list changes nothing.
        /// </summary>
        private void RepairConfigInstead()
        {
            if (RepairConfigController is null)
            {
                return;
            }
            
            var updateArticleController = RepairConfigController.CreateUpdateArticleController();
            if (updateArticleController is null)
            {
                return;
            }

            var changedArticles = NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, _pluginPopupService, true, true);
            if (changedArticles is not null && changedArticles.UpdatedArticles.Any())
            {
                RepairConfigController.SetUpdatedArticles(changedArticles.UpdatedArticles);
            }
        }


        /// <summary>
        /// Handlers are attached before the state machines are created and initialized, so events
        /// raised while they start are not missed.
        /// </summary>
        protected virtual void InitializeVm()
        {
            // get configuration
            GetConfigurationControllerStrategy.ResultChanged += OnServiceResultChanged;
            GetConfigurationControllerStrategy.StateChanged += OnServiceStateChanged;

            GetConfigurationStateMachine =
                new ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>,
                    GetConfigurationInput, GetConfigurationResult>(
                    GetConfigurationService,
                    (IControllerStrategy<GetConfigurationInput, GetConfigurationResult>)GetConfigurationControllerStrategy, Logger);

            // change configuration
            ChangeConfigurationControllerStrategy.ResultChanged += OnServiceResultChanged;
            ChangeConfigurationControllerStrategy.StateChanged += OnServiceStateChanged;

            ChangeConfigurationStateMachine =
                new ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>,
                    ChangeConfigurationInput, ChangeConfigurationResult>(
                    ChangeConfigurationService,
                    (IControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult>)ChangeConfigurationControllerStrategy, Logger);

            // reset configuration
            ResetOptionsControllerStrategy.ResultChanged += OnServiceResultChanged;
            ResetOptionsControllerStrategy.StateChanged += OnServiceStateChanged;

            ResetConfigurationStateMachine =
                new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                    StartConfigurationInput, StartConfigurationResult>(StartConfigurationService,
                    (IControllerStrategy<StartConfigurationInput, StartConfigurationResult>)ResetOptionsControllerStrategy, Logger);


            // When the data is not in the database, the machines are still constructed, so
            // DeInitializeVm can stop them, but they are never initialized, and the view shows the
            // not-in-database state instead.
            if (IsAvailableInDatabase())
            {
                GetConfigurationStateMachine.Initialize();
                ChangeConfigurationStateMachine.Initialize();
                ResetConfigurationStateMachine.Initialize();
            }

            ShowNotInDatabase = !IsAvailableInDatabase();
        }

        /// <summary>
        /// Runs for all three operations. The cast requires ResetCommand to be a DelegateCommand,
        /// and its can-execute state is refreshed before anything else, even when the method
        /// returns early.
        /// </summary>
        protected virtual void OnServiceResultChanged(object sender, EventArgs e)
        {
            ((DelegateCommand)ResetCommand).RaiseCanExecuteChanged();

            if (GetConfigurationControllerStrategy == null || ChangeConfigurationControllerStrategy == null || ResetOptionsControllerStrategy == null)
            {
                return;
            }
            
            // Senders are matched by reference. An event from any other sender leaves Config as it
            // was but still rebuilds the collection and the message below.
            if (sender == GetConfigurationControllerStrategy)
            {
                Config = GetConfigurationControllerStrategy.Result?.Configuration;
            }
            else if (sender == ChangeConfigurationControllerStrategy)
            {
                Config = ChangeConfigurationControllerStrategy.Result?.Configuration;
            }
            else if (sender == ResetOptionsControllerStrategy)
            {
                // The reset strategy's result is read as a GetConfigurationResult. A null result
                // sets Config to null.
                Config = ((GetConfigurationResult)ResetOptionsControllerStrategy.Result)?.Configuration;
            }

            // The configuration-changed hook fires only for a non-null configuration, but the
            // option collection is refilled even when Config is null.
            if (Config != null)
            {
                OnConfigurationHasChanged(Config);
            }

            FillOptionCollection(Config);
            UpdateConfigMessage();

            // Example: a base type is selected, the configuration has no OptionCollectionList and
            // no config message is shown, so IsCollectionEmpty becomes true. If any of these three
            // conditions fails, it is false.
            IsCollectionEmpty = IsBaseTypeSelected() && Config?.OptionCollectionList == null && (HasConfigMessage == false);
        }

        /// <summary>
        /// Takes the state of whichever strategy raised the event. An unrecognised sender reports
        /// __Uninitialized__ to the popup service.
        /// </summary>
        private void OnServiceStateChanged(object sender, EventArgs e)
        {
            if (GetConfigurationControllerStrategy == null || ChangeConfigurationControllerStrategy == null || ResetOptionsControllerStrategy == null)
            {
                return;
            }
            
            var controllerState = SearchServiceState.__Uninitialized__;
            if (sender == GetConfigurationControllerStrategy)
            {
                controllerState = GetConfigurationControllerStrategy.State;
            }
            else if (sender == ChangeConfigurationControllerStrategy)
            {
                controllerState = ChangeConfigurationControllerStrategy.State;
            }
            else if (sender == ResetOptionsControllerStrategy)
            {
                controllerState = ResetOptionsControllerStrategy.State;
            }

            UpdatePopupService(controllerState);
        }

        /// <summary>
        /// Detaches both handlers from each strategy before stopping its machine, mirroring the
        /// order of InitializeVm.
        /// </summary>
        protected virtual void DeInitializeVm()
        {
            GetConfigurationControllerStrategy.ResultChanged -= OnServiceResultChanged;
            GetConfigurationControllerStrategy.StateChanged -= OnServiceStateChanged;
            GetConfigurationStateMachine.Deinitialize();

            ChangeConfigurationControllerStrategy.ResultChanged -= OnServiceResultChanged;
            ChangeConfigurationControllerStrategy.StateChanged -= OnServiceStateChanged;
            ChangeConfigurationStateMachine.Deinitialize();

            ResetOptionsControllerStrategy.ResultChanged -= OnServiceResultChanged;
            ResetOptionsControllerStrategy.StateChanged -= OnServiceStateChanged;
            ResetConfigurationStateMachine.Deinitialize();
        }

        /// <summary>
        /// The base is torn down before this class's handlers and state machines are released.
        /// </summary>
        public override void Deinitialize()
        {
            base.Deinitialize();
            DeInitializeVm();
        }

        /// <summary>
        /// The base initializes first, then the strategies are wired and the state machines
        /// started.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitializeVm();
        }
    }
}
