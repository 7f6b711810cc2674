/*
 * Supplies the input for, and receives the state, progress and result of, a power calculation for
 * one power group of one DC link, through the IControllerStrategy members. GetStateOfInputs and
 * GetInputData read the DC link and the two factories, and GetInputData narrows every list to the
 * group's axes. The Set methods store what they are given and raise the matching event. After
 * RegisterForEvents, any watched DC link notification reaches Notify, which raises InputChanged.
 * UnregisterFromEvents drops all of this object's registrations.
 */
using Desktop.DCLink.Infrastructure.Adapter;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices;

namespace Desktop.DCLink.UI.Backend.DCLinkPower
{
    /// <summary>
    /// Each instance stays bound to one DC link and one group id for its whole lifetime.
    /// </summary>
    public class GetPowerGroupDataControllerStrategy(
        IChangeObserver changeObserver,
        IReadOnlyProject project,
        IDCLink dcLink,
        int groupId,
        IAxisDataForDcLinkFactory axisDataFactory,
        IConverterForDcLinkFactory converterDataForDcLinkFactory)
        : IControllerStrategy<GetPowerGroupDataInput, GetPowerGroupDataResult>, IChangeNotifiable
    {
        #region Private Members

        private readonly IChangeObserver _changeObserver = changeObserver;
        private readonly IDCLink _dcLink = dcLink;
        private readonly IReadOnlyProject _project = project;
        private readonly int _groupId = groupId;

        private readonly IAxisDataForDcLinkFactory _axisDataFactory = axisDataFactory;
        private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory = converterDataForDcLinkFactory;

        private SearchServiceState _state;
        private GetPowerGroupDataResult _result;
        private int _progress;
        /// <summary>
        /// Looked up once at construction. GetInputData replaces it only when validation is Ok or
        /// Warning, so in any other case the calculation method and power factors come from the
        /// last successful lookup.
        /// </summary>
        private PowerGroupInfo _grouping = dcLink.GetPowerGroupingByGroupId(groupId); // Cache grouping lookup


        #endregion

        #region Events

        public event EventHandler InputChanged;

        public event StateChangedEventHandler StateChanged;

        public event EventHandler ResultChanged;

        public event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        #endregion

        #region Public Members

        public SearchServiceState State
        {
            get
            {
                return _state;
            }

            private set
            {
                _state = value;
                // Handlers receive the boxed group id as sender, not this strategy.
                // ProgressChanged does the same, while ResultChanged sends this.
                this.StateChanged?.Invoke(_groupId, new StateChangedEventArgs(value));
            }
        }

        public GetPowerGroupDataResult Result
        {
            get
            {
                return _result;
            }

            private set
            {
                _result = value;
                this.ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int Progress
        {
            get
            {
                return _progress;
            }

            private set
            {
                this._progress = value;
                this.ProgressChanged?.Invoke(_groupId, new System.ComponentModel.ProgressChangedEventArgs(value, userState: null));
            }
        }

        #endregion

        #region IChangeNotifiable

        Type IChangeNotifiable.GetType() => GetType();

        #endregion

        #region IChangeObservable Related

        /// <summary>
        /// Register for all events and DCLink notifications that need to be observed
        /// </summary>
        public void RegisterForEvents()
        {
            // Registers under this DC link's id. A notification with any id in the set, whether
            // named or raw numeric, leads to Notify.
            _changeObserver.Register(
                changeNotifiable: this,
                _dcLink.Id,
                new HashSet<int>
                {
                    80004,
                    DcLinkNotifications.PowerGroupingChanged,
                    DcLinkNotifications.PowerCalculationMethodChanged,
                    80025,
                    DcLinkNotifications.DCLinkPowerAxisSelectionChanged
                });
        }

        /// <summary>
        /// Unregister from all events and DCLink notifications
        /// </summary>
        public void UnregisterFromEvents()
        {
            // Removes every registration this object holds with the observer, not only the set
            // added in RegisterForEvents.
            _changeObserver.UnRegisterAll(this);
        }

        #endregion

        #region IControllerStrategy

        // Check if state of inputs allows calculation
        public ValidationState GetStateOfInputs()
        {
            // Delegates entirely to the DC link's power data validation, so nothing specific to
            // this group is checked here.
            ValidationState stateOfInputs = _dcLink.GetValidationStateForPowerData();

            return stateOfInputs;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            this.State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
            this.Progress = progress;
        }

        public void SetSearchServiceResult(GetPowerGroupDataResult result)
        {
            this.Result = result;
        }

        // Create input data object that is required for GetPowerGroupDataService based on current data
        public GetPowerGroupDataInput GetInputData()
        {
            // Collection happens below only for Ok or Warning. For any other result the input
            // carries empty axis and selection lists, a null converter set, and the cached
            // grouping's method and factors.
            ValidationResult validationResult = _dcLink.GetValidationResultForPowerData();
            List<PowerGroupAxisInfoInput> axesWithPower = [];
            IEnumerable<string> continuousPowerSelection = [];
            IEnumerable<string> maxPowerSelection = [];
            Dictionary<string, IConverterDataForDclink> converterDataSet = null;

            if (validationResult is ValidationResult.Ok or ValidationResult.Warning)
            {
                // Refresh grouping to ensure we're using current data
                _grouping = _dcLink.GetPowerGroupingByGroupId(_groupId);

                // Keeps only the calculated power entries whose axis belongs to the group. The
                // result is materialised once, so the loop below searches a list instead of
                // re-querying the DC link.
                List<PowerData> calculatedPower = _dcLink.GetCalculatedPowerData()
                    .Where(x => _grouping.AxisIds.Contains(x.AxisId))
                    .ToList();

                // Retrieving IAxisData for IConverter
                foreach (string axisId in _grouping.AxisIds)
                {
                    // Axes are visited in the group's order. The factory is called for every axis,
                    // but an axis enters axesWithPower only when calculated power exists for it.
                    // Example: group axes A, B and C with power for A and C gives two entries, A
                    // then C.
                    AxisDataForDcLinkPower axisDataFactoryResult = _axisDataFactory.GetAxisDataForDcLink(axisId);

                    // Get power data from list
                    PowerData powerData = calculatedPower.FirstOrDefault(x => x.AxisId == axisId);

                    if (powerData != null)
                    {
                        axesWithPower.Add(new PowerGroupAxisInfoInput(axisDataFactoryResult.AxisData.Item2, powerData));
                    }
                }

                // Where is deferred, so these two filters run only when the consumer enumerates
                // them, and they read _grouping at that moment.
                continuousPowerSelection = _dcLink.GetDCLinkContinuousPowerSelection().Where(x => _grouping.AxisIds.Contains(x));
                maxPowerSelection = _dcLink.GetDCLinkMaxPowerSelection().Where(x => _grouping.AxisIds.Contains(x));

                // Keeps only the converter entries whose key is an axis id of this group, and
                // copies them into a new dictionary.
                converterDataSet = _converterDataForDcLinkFactory
                                        .GetConverterDataConnectedToDcLink(_dcLink.Id)
                                        .Where(kvp => _grouping.AxisIds.Contains(kvp.Key))
                                        .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            }

            return new GetPowerGroupDataInput(
                converterDataSet,
                axesWithPower,
                _grouping.CalculationMethod,
                continuousPowerSelection,
                maxPowerSelection,
                _grouping.PowerFactors);
        }

        #endregion

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Raised for any batch of notifications, without checking which ids occurred.
            this.InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
