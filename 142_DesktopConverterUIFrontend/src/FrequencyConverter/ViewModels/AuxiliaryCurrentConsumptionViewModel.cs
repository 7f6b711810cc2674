/*
 * Shows the auxiliary current consumption of a frequency converter as bindable values: rated and
 * peak totals, intrinsic currents, extra currents the user enters, and a tree of secondary
 * consumers. Initialize builds a controller strategy and a controller state machine around the
 * injected service, then attaches one handler to the strategy's result, state and extra-current
 * events. When the strategy reports success, that handler copies the result into the properties
 * and builds the consumer tree recursively. Extra currents entered in the view flow the other way,
 * into the strategy. Deinitialize detaches the handler and deinitializes the state machine, and
 * Dispose disposes the state machine.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    public sealed class AuxiliaryCurrentConsumptionViewModel : NavigatableViewModelBase, IDisposable
    {
        private bool _isPending;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Created in Initialize from the injected service, the strategy and the logger; it stays
        /// null until then and is set back to null by Dispose.
        /// </summary>
        private ControllerStateMachine<IServiceBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>, GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult> _controllerStateMachine;
        /// <summary>
        /// Created in Initialize. It is both the source of results read by the handler and the
        /// target of the extra currents set through the properties.
        /// </summary>
        private AuxiliaryCurrentConsumptionControllerStrategy _auxCurrentConsumptionControllerStrategy;
        private readonly IMotorAuxCurrentProviderFactory _motorAuxCurrentProviderFactory;
        private readonly ICableAuxCurrentProviderFactory _cableAuxCurrentProviderFactory;
        private string _deviceName;
        private NumericOutputValue _overallConsumptionRated;
        private NumericOutputValue _overallConsumptionPeak;
        private NumericOutputValue _intrinsicConsumptionRated;
        private NumericOutputValue _intrinsicConsumptionPeak;
        private NumericInputValue _extraConsumptionRated;
        private NumericInputValue _extraConsumptionPeak;
        private ObservableCollection<SecondaryConsumerModel> _secondaryConsumers;
        private readonly IAxis _axis;
        private readonly IServiceBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult> _getAuxCurrentConsumptions;
        /// <summary>
        /// Used only to hand to the controller state machine.
        /// </summary>
        private ISizerLogger Logger { get; }

        public bool IsPending
        {
            get => _isPending;
            set => SetProperty(ref _isPending, value);
        }

        /// <summary>
        /// Gets and sets device name
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { SetProperty(ref _deviceName, value); }
        }

        /// <summary>
        /// Gets and sets overall consumption rated
        /// </summary>
        public NumericOutputValue OverallConsumptionRated
        {
            get { return _overallConsumptionRated; }
            set { SetProperty(ref _overallConsumptionRated, value); }
        }

        /// <summary>
        /// Gets and sets overall consumption peak
        /// </summary>
        public NumericOutputValue OverallConsumptionPeak
        {
            get { return _overallConsumptionPeak; }
            set { SetProperty(ref _overallConsumptionPeak, value); }
        }

        /// <summary>
        /// Gets and sets intrinsic consumption rated
        /// </summary>
        public NumericOutputValue IntrinsicConsumptionRated
        {
            get { return _intrinsicConsumptionRated; }
            set { SetProperty(ref _intrinsicConsumptionRated, value); }
        }

        /// <summary>
        /// Gets and sets intrinsic consumption peak
        /// </summary>
        public NumericOutputValue IntrinsicConsumptionPeak
        {
            get { return _intrinsicConsumptionPeak; }
            set { SetProperty(ref _intrinsicConsumptionPeak , value); }
        }

        /// <summary>
        /// Must not be set before Initialize, because the setter dereferences both the current
        /// value and the strategy, which are null until then.
        /// </summary>
        public NumericInputValue ExtraConsumptionRated
        {
            get { return _extraConsumptionRated; }
            set
            {
                // Skips both the strategy call and the change notification when Equals reports the
                // same value. As a result, the handler writing the strategy's own value back does
                // not call the strategy again unless the value differs.
                if (!_extraConsumptionRated.Equals(value))
                {
                    // The strategy receives the new value before the property raises its
                    // notification.
                    _auxCurrentConsumptionControllerStrategy.SetNumericInputExtraRatedCurrent(value);
                    SetProperty(ref _extraConsumptionRated, value);
                }
            }
        }

        public NumericInputValue ExtraConsumptionPeak
        {
            get { return _extraConsumptionPeak; }
            set
            {
                // Same guard as the rated value, applied to the peak value.
                if (!_extraConsumptionPeak.Equals(value))
                {
                    _auxCurrentConsumptionControllerStrategy.SetNumericInputExtraPeakCurrent(value);
                    SetProperty(ref _extraConsumptionPeak, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the secondary consumers
        /// </summary>
        public ObservableCollection<SecondaryConsumerModel> SecondaryConsumers
        {
            get { return _secondaryConsumers; }
            set { SetProperty(ref _secondaryConsumers, value); }
        }

        public AuxiliaryCurrentConsumptionViewModel(IChangeObserver changeObserver, 
                                                    IServiceBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult> getAuxCurrentConsumptions,
                                                    IMotorAuxCurrentProviderFactory motorAuxCurrentProviderFactory,
                                                    ICableAuxCurrentProviderFactory cableAuxCurrentProviderFactory, 
                                                    IAxis axis, 
                                                    ISizerNavigator sizerNavigator,
                                                    ISizerLogger logger)
            : base(axis, sizerNavigator, SizerModule.ConverterAuxiliaryCurrent)
        {
            _changeObserver = changeObserver;
            _axis = axis;
            _motorAuxCurrentProviderFactory = motorAuxCurrentProviderFactory;
            _cableAuxCurrentProviderFactory = cableAuxCurrentProviderFactory;
            _getAuxCurrentConsumptions = getAuxCurrentConsumptions;
            Logger = logger;
        }

        /// <summary>
        /// The strategy must exist before the state machine, which receives it. The handler is
        /// subscribed before the state machine is initialized, so any result the strategy raises
        /// during initialization already reaches the handler.
        /// </summary>
        public override void Initialize()
        {
            // Controllers
            _auxCurrentConsumptionControllerStrategy = new AuxiliaryCurrentConsumptionControllerStrategy(_changeObserver, _axis, 
                _motorAuxCurrentProviderFactory, _cableAuxCurrentProviderFactory);
            //Subscribe result
            _auxCurrentConsumptionControllerStrategy.ResultChanged += OnControllerInformationChanged;
            // All three events share one handler, because it always rebuilds the whole display
            // from the strategy's current state rather than from the event arguments.
            _auxCurrentConsumptionControllerStrategy.StateChanged += OnControllerInformationChanged;
            _auxCurrentConsumptionControllerStrategy.ExtraCurrentsChanged += OnControllerInformationChanged;
            _controllerStateMachine = new ControllerStateMachine<IServiceBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>, GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>(_getAuxCurrentConsumptions, _auxCurrentConsumptionControllerStrategy, Logger);

            IsPending = false;
            // The backing fields are assigned directly, not through the properties. This raises no
            // notifications, and for the two extra values it avoids the setters, which would call
            // Equals on a null field.
            _overallConsumptionRated = new NumericOutputValue(0, UnitGroupId.Current);
            _overallConsumptionPeak = new NumericOutputValue(0, UnitGroupId.Current);
            _intrinsicConsumptionRated = new NumericOutputValue(0, UnitGroupId.Current);
            _intrinsicConsumptionPeak = new NumericOutputValue(0, UnitGroupId.Current);
            _extraConsumptionRated = new NumericInputValue(new SZDouble(0), UnitGroupId.Current);
            _extraConsumptionPeak = new NumericInputValue(new SZDouble(0), UnitGroupId.Current);
            // Runs last, so the strategy, the subscriptions and the zero defaults are all in place
            // first.
            _controllerStateMachine.Initialize();
        }

        /// <summary>
        /// Deinitializes the backend strategy.
        /// </summary>
        public override void Deinitialize()
        {
            // Deinitialize the backend strategy
            _auxCurrentConsumptionControllerStrategy.ResultChanged -= OnControllerInformationChanged;
            // Detaches the same three subscriptions made in Initialize. A later Initialize creates
            // a new strategy rather than reusing this one.
            _auxCurrentConsumptionControllerStrategy.StateChanged -= OnControllerInformationChanged;
            _auxCurrentConsumptionControllerStrategy.ExtraCurrentsChanged -= OnControllerInformationChanged;
            _controllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Called when controller information changed.
        /// </summary>
        /// <param name="sender">Controller from which event is raised </param>
        /// <param name="args">The arguments</param>
        private void OnControllerInformationChanged(object sender, System.EventArgs args)
        {
            // Does nothing unless there is a result and the service succeeded. Otherwise the
            // previously displayed values stay as they are.
            if (_auxCurrentConsumptionControllerStrategy.Result != null && (_auxCurrentConsumptionControllerStrategy.State == SearchServiceState.ServiceSucceeded))
            {
                GetAuxiliaryCurrentConsumptionResult searchResult = _auxCurrentConsumptionControllerStrategy.Result;
                DeviceName = searchResult.ConsumerNeeds.Series;
                OverallConsumptionRated = new NumericOutputValue(searchResult.TotalRatedCurrentNeeds, UnitGroupId.Current);
                OverallConsumptionPeak = new NumericOutputValue(searchResult.TotalPeakCurrentNeeds, UnitGroupId.Current);
                // When intrinsic needs are absent, null is passed instead of throwing.
                IntrinsicConsumptionRated = new NumericOutputValue(searchResult.ConsumerNeeds.IntrinsicCurrentNeeds?.RatedCurrent, UnitGroupId.Current);
                IntrinsicConsumptionPeak = new NumericOutputValue(searchResult.ConsumerNeeds.IntrinsicCurrentNeeds?.MaxCurrent, UnitGroupId.Current);
                // Goes through the property setters, so the strategy is called only if the value
                // has changed.
                ExtraConsumptionRated = _auxCurrentConsumptionControllerStrategy.ExtraRatedCurrent;
                ExtraConsumptionPeak = _auxCurrentConsumptionControllerStrategy.ExtraPeakCurrent;
                // The bound list always holds exactly one root node; the top-level secondary
                // consumers become its children.
                var model = new SecondaryConsumerModel();
                model.Name = "ID_SecondaryConsumers";
                if (searchResult.ConsumerNeeds.SecondaryConsumerNeeds.Any())
                {
                    double secondaryRated;
                    double secondaryPeak;
                    // The out values are the sums accumulated over the whole tree by the recursive
                    // builder, and they become the root's totals.
                    model.ChildConsumers = GetSecondaryConsumerModels4ConsumerNeeds(searchResult.ConsumerNeeds.SecondaryConsumerNeeds, out secondaryRated, out secondaryPeak);
                    model.SecondaryConsumptionRated = new NumericOutputValue(new SZDouble(secondaryRated), UnitGroupId.Current);
                    model.SecondaryConsumptionPeak = new NumericOutputValue(new SZDouble(secondaryPeak), UnitGroupId.Current);
                }
                else
                {
                    // With no secondary consumers, the root gets null totals and no children.
                    model.SecondaryConsumptionRated = new NumericOutputValue((SZDouble?)null, UnitGroupId.Current);
                    model.SecondaryConsumptionPeak = new NumericOutputValue((SZDouble?)null, UnitGroupId.Current);
                }
                SecondaryConsumers = new ObservableCollection<SecondaryConsumerModel>()
                {
                    model
                };
            }
        }

        /// <summary>
        /// Builds one node per consumer need and recurses into its nested secondary needs. Through
        /// the out parameters it returns the sum over all needs of intrinsic current plus nested
        /// totals plus sub-consumption currents. Example: one need with intrinsic rated 2 A and
        /// sub-consumptions of 1 A and 0.5 A gives secondaryRated = 1 + 0.5 + 2 = 3.5 A.
        /// </summary>
        internal ObservableCollection<SecondaryConsumerModel> GetSecondaryConsumerModels4ConsumerNeeds(IEnumerable<AuxiliaryCurrentConsumerNeeds> consumerNeeds, out double secondaryRated, out double secondaryPeak)
        {
            var secondaryConsumerList = new ObservableCollection<SecondaryConsumerModel>();
            // The out totals start at zero, so an empty sequence returns an empty list and zero
            // totals.
            secondaryRated = 0;
            secondaryPeak = 0;
            foreach (var consumerNeed in consumerNeeds)
            {
                var parentModel = new SecondaryConsumerModel();
                parentModel.Name = consumerNeed.Series;
                // The value shown on each node comes from the domain calculation, with Item1 taken
                // as rated and Item2 as peak. The out totals are summed separately below.
                // GetTotalCurrents is evaluated once for each of the two values.
                parentModel.SecondaryConsumptionRated = new NumericOutputValue(Shared.Converter.DomainServices.FrequencyConverter.FreqConvCalculations.AuxiliaryConsumerCurrentCalculation.GetTotalCurrents(consumerNeed).Item1, UnitGroupId.Current);
                parentModel.SecondaryConsumptionPeak = new NumericOutputValue(Shared.Converter.DomainServices.FrequencyConverter.FreqConvCalculations.AuxiliaryConsumerCurrentCalculation.GetTotalCurrents(consumerNeed).Item2, UnitGroupId.Current);
                
                // A missing intrinsic need counts as 0 A toward the totals.
                double parentRated = consumerNeed.IntrinsicCurrentNeeds?.RatedCurrent.Value ?? 0 ;
                double parentPeak = consumerNeed.IntrinsicCurrentNeeds?.MaxCurrent.Value ?? 0;
                // Starts empty so that sub-consumption entries can be appended even without nested
                // needs. When nested needs exist, this list is replaced by the recursive result,
                // so the nested consumers come first and the sub-consumption entries follow them.
                parentModel.ChildConsumers = new ObservableCollection<SecondaryConsumerModel>();

                // Add sub consumer
                if (consumerNeed.SecondaryConsumerNeeds != null)
                {
                    double childRated, childPeak;
                    // The child totals are folded into this parent's running sum. For example, an
                    // intrinsic rated 2 A with nested totals of 4 A gives parentRated = 6 A.
                    parentModel.ChildConsumers = GetSecondaryConsumerModels4ConsumerNeeds(consumerNeed.SecondaryConsumerNeeds, out childRated, out childPeak);
                    parentRated = parentRated + childRated;
                    parentPeak = parentPeak + childPeak;
                }

                //Sub consumption
                if (consumerNeed.SubConsumptionNeeds != null)
                {
                    // Each sub-consumption becomes a leaf node named by its type. Its currents go
                    // straight into the method's running totals rather than into parentRated; the
                    // final sum is the same either way.
                    foreach (var subConsumption in consumerNeed.SubConsumptionNeeds)
                    {
                        var childModel = new SecondaryConsumerModel();
                        childModel.Name = subConsumption.Type;
                        childModel.SecondaryConsumptionRated = new NumericOutputValue(subConsumption.RatedCurrent.Value, UnitGroupId.Current);
                        childModel.SecondaryConsumptionPeak = new NumericOutputValue(subConsumption.MaxCurrent.Value, UnitGroupId.Current);
                        secondaryRated = secondaryRated + subConsumption.RatedCurrent.Value;
                        secondaryPeak = secondaryPeak + subConsumption.MaxCurrent.Value;
                        
                        parentModel.ChildConsumers.Add(childModel);
                    }
                }
                secondaryConsumerList.Add(parentModel);
                // The parent's intrinsic and nested totals are added after its sub-consumptions,
                // so each need contributes exactly once to the sums the caller receives.
                secondaryRated = secondaryRated + parentRated;
                secondaryPeak = secondaryPeak + parentPeak;
            }

            return secondaryConsumerList;
        }

        public void Dispose()
        {
            // The null check means a call before Initialize, or a repeated call, does nothing.
            if (_controllerStateMachine != null)
            {
                _controllerStateMachine.Dispose();
                _controllerStateMachine = null;
            }
        }
    }
}
