using System;
using System.Collections.ObjectModel;

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models.Factory;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{
    /// <summary>
    /// Abstract base class for <see cref="BaseTypeListViewModelBase"/> that is selected
    /// </summary>
    public abstract class AbstractSelectedBaseTypeViewModel<TDetailsService, TDetailsInput, TDetailsResult>
        : SelectedBaseTypeListViewModelBase<BaseTypeListItemViewModel>
        where TDetailsService : IServiceBase<TDetailsInput, TDetailsResult>
        where TDetailsInput : class
    {
        /// <summary>
        /// Initializes a new instance of <see cref="AbstractSelectedBaseTypeViewModel{TDetailsService,TDetailsInput,TDetailsResult}"/>
        /// </summary>
        protected AbstractSelectedBaseTypeViewModel(
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            ISizerPluginPopUpService popupService,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IFeatureToggleState featureToggleState,
            ISizerLogger logger,
            IStatisticService statisticService,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(globalization, featureToggleState, logger)
        {
            StartConfiguration = startConfiguration;
            Axis = axis;
            ChangeObserver = changeObserver;
            PopupService = popupService;
            GetUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            LoadDataProviderFactory = loadDataProviderFactory;
            ConfigResultsProviderFactory = configResultsProviderFactory;
            StatisticService = statisticService;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            ConfigInputBuilderFactory = configInputBuilderFactory;
        }

        /// <summary>
        /// Gets the <see cref="IStatisticService"></see>referencing the statistic service.
        /// </summary>
        public IStatisticService StatisticService { get; }

        /// <summary>
        /// Gets the <see cref="IAuxiliaryInterfacesFactory"/> referencing an auxiliary interfaces factory.
        /// </summary>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <summary>
        /// Handles result changed event.
        /// </summary>
        protected void OnResultChanged(object sender, EventArgs eventArgs)
        {
            // Result changes that arrive while a service call is still pending are ignored; the
            // content is rebuilt once the state handler sees the call finish.
            if (!IsPending)
            {
                UpdateContent();
            }
        }

        /// <summary>
        /// Updates content of all fields, according to results received from motor service call.
        /// </summary>
        private void UpdateContent()
        {
            // The list is replaced rather than cleared, so bindings receive a fresh collection and
            // nothing from the previous result remains in it.
            MotorBaseTypes = new ObservableCollection<BaseTypeListItemViewModel>();

            // The selection is reset first, so if the result carries no data id the view shows an
            // empty list with nothing selected.
            SelectedMotorBaseType = null;
            // At most one item is ever added: the list holds only the selected base type taken
            // from the strategy result.
            if (SelectedBaseTypeControllerStrategy.IsDataIdAvailableOnResult)
            {
                // The flags are computed once and shared by the UI model and the item view model,
                // so both see the same access rules for this axis.
                UIModelAccessFlags flags = AbstractBaseTypeListController<TDetailsInput, TDetailsResult, MotorBaseTypeData>.GetRelevantFlags(Axis);

                var converterDataProvider = GetConverterDataProvider();

                UIBaseTypeModel baseType = UIModelFactory.CreateModelWith(
                    SelectedBaseTypeControllerStrategy.Result,
                    converterDataProvider,
                    flags,
                    Globalization,
                    FeatureToggleState,
                    GetDimSpecEfficiencyClass());

                // The item is marked as selected because it stands for the motor already chosen
                // for the axis, not for a candidate in a search list.
                BaseTypeListItemViewModel baseTypeListItemViewModel =
                    new BaseTypeListItemViewModel(baseType, flags, StartConfiguration, GetUpdatedSelectedMotorBaseType, ConfigInputBuilderFactory, Logger, StatisticService)
                    {
                        IsMotorSelected = true
                    };

                // Initialize runs before the item is added and selected, so bindings never observe
                // an uninitialized item.
                baseTypeListItemViewModel.Initialize();
                MotorBaseTypes.Add(baseTypeListItemViewModel);
                SelectedMotorBaseType = baseTypeListItemViewModel;
            }

            // Evaluated even when no data id is available, so the successor flag always follows
            // the latest result.
            HasSuccessorProduct = UIModelFactory.HasSuccessorProduct(SelectedBaseTypeControllerStrategy.Result);

            // Runs after the list, the selection and the successor flag are set, so the derived
            // flags read the final state.
            UpdateFlags();
        }


        /// <summary>
        /// Gets the efficiency class for the axes motor. 
        /// </summary>
        protected EfficiencyClass GetDimSpecEfficiencyClass()
        {
            // When the axis, its motor or the dimensioning specifications are missing, the cast
            // value -1 is returned as a marker for no efficiency class; callers must accept that
            // value.
            return Axis?.GetMotor()?.GetMotorDimensioningSpecifications(Axis.GetSelectedControlMode())?.EfficiencyClass
                ?? (EfficiencyClass)(-1);
        }

        /// <summary>
        /// Gets the <see cref="IConverterDataProvider"/> which provides sales data of the selected motor base type.
        /// </summary>
        /// <returns><see cref="IConverterDataProvider"/></returns>
        protected virtual IConverterDataProvider GetConverterDataProvider()
        {
            // Returns null when the auxiliary factory has no converter data provider factory, and
            // the model factory then receives null.
            return AuxiliaryInterfacesFactory.ConverterDataProviderFactory?.GetConverterDataProvider(Axis.Id);
        }

        /// <summary>
        /// Handles state changed event.
        /// </summary>
        protected void OnStateChanged(object sender, EventArgs eventArgs)
        {
            // Initialized and Running both count as pending, so result change events are
            // suppressed until the state leaves them.
            switch (SelectedBaseTypeControllerStrategy.State)
            {
                case SearchServiceState.Initial:
                case SearchServiceState.ServiceIsRunning:
                    BaseTypeListIsBusy = true;
                    IsPending = true;
                    ErrorOccurred = false;
                    break;
                // Error clears busy and pending but keeps the error flag; every other state clears
                // all three.
                case SearchServiceState.ServiceFailed:
                    BaseTypeListIsBusy = false;
                    IsPending = false;
                    ErrorOccurred = true;
                    break;
                default:
                    BaseTypeListIsBusy = false;
                    IsPending = false;
                    ErrorOccurred = false;
                    break;
            }
            // Content is rebuilt on every state change, including the change to Error.
            UpdateContent();
        }

        /// <summary>
        /// Gets or sets the <see cref="ControllerStateMachine{DetailsService,DetailsInput,DetailsResult}"/> for this view model. 
        /// </summary>
        protected ControllerStateMachine<TDetailsService, TDetailsInput, TDetailsResult> ControllerStateMachine;

        /// <summary>
        /// Represents whether the current selection is solely, a selection of a motor without the drive system or a combined one - if the motor is preselected or select through the drive system.
        /// </summary>
        protected override bool IsMotorSimpleSelection => Axis.GetLoadAdapter().Load4Dimensioning == null;

        /// <summary>
        /// Gets the <see cref="ISizerPluginPopUpService" />.
        /// </summary>
        protected ISizerPluginPopUpService PopupService { get; }

        /// <summary>
        /// Gets or sets the <see cref="ICommand" /> which removes the selected base type.
        /// </summary>
        public System.Windows.Input.ICommand RemoveSelectedBaseTypeCommand { get; set; }
              
        /// <summary>
        /// States if there is an successor or alternative product in the same product category. 
        /// </summary>
        protected override bool HasSuccessorProduct { get; set; }

        /// <summary>
        /// Called when [remove selected base type command can execute].
        /// </summary>
        protected static bool OnRemoveSelectedBaseTypeCommandCanExecute()
        {
            // Removal is always allowed; the strategy decides what deleting the selected base type
            // means.
            return true;
        }

        /// <summary>
        /// Called when [remove selected base type command execute].
        /// </summary>
        protected void OnRemoveSelectedBaseTypeCommandExecute()
        {
            SelectedBaseTypeControllerStrategy.DeleteSelectedBaseType();
        }

        #region Attributes

        /// <summary>
        /// The selected base type strategy
        /// </summary>
        protected AbstractSelectedBaseTypeControllerStrategy<TDetailsInput, TDetailsResult> SelectedBaseTypeControllerStrategy;

        #endregion attributes

        #region Components

        protected IConfigInputBuilderFactory ConfigInputBuilderFactory;

        protected IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }

        protected IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> GetUpdatedSelectedMotorBaseType { get; }

        protected ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }   

        protected IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }

        protected IAxis Axis { get; }

        protected IChangeObserver ChangeObserver { get; }

        #endregion
    }
}
