using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Attributes;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Backend.Controller;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Backend.MechanicalSystems
{
    /// <summary>
    /// Class to access mechanical data and calculate them.
    /// </summary>
    [GenerateController]
    public partial class ConfigurationController : IController, IChangeNotifiable
    {
        #region Fields

        /// <summary>
        /// Gets the adatper.
        /// </summary>
        private readonly IMechanicalSystem _mechanicalSystemAdapter;

        /// <summary>
        /// Stores the mechanical data.
        /// </summary>
        [AllowNull]
        private IList<ParameterValue> _mechanicalData;


        /// <summary>
        /// Stores the parameter definitions.
        /// </summary>
        [AllowNull]
        private IList<ParameterDefinition> _parameterDefinitionsWithDependencies;

        /// <summary>
        /// Stores the selector data.
        /// </summary>
        [AllowNull]
        private Dictionary<string, string> _selectorData;

        /// <summary>
        /// Stores the unit data.
        /// </summary>
        [AllowNull]
        private Dictionary<string, UnitId> _unitData;

        /// <summary>
        /// Definition of mechanical system
        /// </summary>
        private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;

        /// <summary>
        /// Gets the change observer
        /// </summary>
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Holds the state machine of the calculate mechanical data service
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>, CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>
            _calculateMechanicalSystemStateMachine;

        /// <summary>
        /// Gets the strategy implementation of the 'CalculateMechanicalSystem' service
        /// </summary>
        private readonly CalculateMechanicalSystemControllerStrategy _calculateMechanicalSystemControllerStrategy;

        #endregion

        #region Events

        /// <summary>
        /// The mechanical data has changed.
        /// </summary>
        public event EventHandler MechanicalDataChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the mechanical data
        /// </summary>
        public IList<ParameterValue> MechanicalData => _mechanicalData;

        /// <summary>
        /// Gets the selector data
        /// </summary>
        public Dictionary<string, string> SelectorData => _selectorData;

        /// <summary>
        /// Gets or sets the visible group name for the object editor
        /// </summary>
        public string ObjectsEditorVisibleGroup { get; set; }

        #endregion

        /// <summary>
        /// The notification ids that will be recognized by this controller
        /// </summary>
        private readonly HashSet<int> _mechanicalSystemNotifications = new HashSet<int>
                                                                       {
                                                                           60301,
                                                                           60302
                                                                       };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calculateMechanicalSystemControllerStrategy">A reference to the strategy instance for the service CalculateMechanicalSystemService</param>
        /// <param name="calculateMechanicalSystem">The service that calculates the mechanical system </param>
        /// <param name="mechanicalSystemAdapter">The adapter from AD to the Database of the mechanical system.</param>
        /// <param name="changeObserver">The change observer object</param>
        /// <param name="logger">Provides ways to write log messages</param>
        public ConfigurationController(CalculateMechanicalSystemControllerStrategy calculateMechanicalSystemControllerStrategy, 
            IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> calculateMechanicalSystem, 
            IMechanicalSystem mechanicalSystemAdapter,
            IChangeObserver changeObserver,
            ISizerLogger logger)
        {
            // The adapter must be set first, because GetSelectorValues and GetUnitData below read
            // it.
            _mechanicalSystemAdapter = mechanicalSystemAdapter;

            _calculateMechanicalSystemControllerStrategy = calculateMechanicalSystemControllerStrategy;
            _calculateMechanicalSystemStateMachine = new ControllerStateMachine<IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>, CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>(
                    calculateMechanicalSystem,
                    _calculateMechanicalSystemControllerStrategy, logger);

            // If the adapter is null the definition stays null, but GetSelectorValues below then
            // dereferences the adapter anyway.
            mechanicalSystemAdapter?.TryGetMechanicalSystemDefinition(out _mechanicalSystemDefinition);

            // All three caches are still null at this point, so each getter performs its first
            // fill here.
            _selectorData = GetSelectorValues();
            // Before any calculation has run the strategy has no result, so this usually yields an
            // empty list until HandleChangeOrCreated runs.
            _mechanicalData = GetMechanicalData();
            _unitData = GetUnitData();

            ObjectsEditorVisibleGroup = _mechanicalSystemDefinition?.ObjectsEditorGroupName;
            // The observer is assigned last; nothing before this line may use it.
            _changeObserver = changeObserver;
        }

        /// <summary>
        /// Initializes the controller
        /// </summary>
        public void Initialize()
        {
            // Unlike the motion profile controller, this registers before the data is refreshed. A
            // notification that arrives during Initialize simply triggers another refresh.
            _changeObserver.Register(this, _mechanicalSystemAdapter.Id, _mechanicalSystemNotifications);
            _calculateMechanicalSystemControllerStrategy.ResultChanged += OnResultChanged;
            _calculateMechanicalSystemStateMachine.Initialize();
            // This replaces the caches filled in the constructor with the current result and
            // raises MechanicalDataChanged once.
            HandleChangeOrCreated();
        }

        /// <summary>
        /// Deinitializes the controller
        /// </summary>
        public void Deinitialize()
        {
            _changeObserver.UnRegisterAll(this);
            _calculateMechanicalSystemControllerStrategy.ResultChanged -= OnResultChanged;
            _calculateMechanicalSystemStateMachine.Deinitialize();
        }

        /// <summary>
        /// Event handler for the 'ResultChanged' event of the CalculateMechanicalSystemControllerStrategy object
        /// </summary>
        private void OnResultChanged(object sender, EventArgs e)
        {
            HandleChangeOrCreated();
        }

        /// <summary>
        /// Provides the 'SystemImage' path string.
        /// </summary>
        /// <returns>The 'SystemImage' path as a string.</returns>
        public string GetImage()
        {
            // Throws when the definition could not be loaded in the constructor.
            return _mechanicalSystemDefinition.ImageId;
        }

        /// <summary>
        /// Provides the mechanical data.
        /// </summary>
        /// <returns>The mechanical parameter values</returns>
        public IList<ParameterValue> GetMechanicalData()
        {
            // Once a list is cached, later results are picked up only through
            // HandleChangeOrCreated, never through this getter.
            if (_mechanicalData != null) 
                return _mechanicalData;

            _mechanicalData = _calculateMechanicalSystemControllerStrategy?.Result?.Parameters ??
                              new List<ParameterValue>();

            return _mechanicalData;
        }

        /// <summary>
        /// Provides the 'Parameter' definition string.
        /// </summary>
        /// <returns>The 'Parameter Definition' as a IList&lt;ParameterDefinition&gt;</returns>
        public IList<ParameterDefinition> GetParameterDefinitionsWithDependencies()
        {
            if (_parameterDefinitionsWithDependencies == null)
            {   
                _parameterDefinitionsWithDependencies = _calculateMechanicalSystemControllerStrategy?.Result?.ParametersWithDependencies ?? 
                                                        new List<ParameterDefinition>();
            }

            return _parameterDefinitionsWithDependencies;
        }

        /// <summary>
        /// Provides the 'SelectorParameter' values.
        /// </summary>
        /// <returns>The 'SelectorParameter' values as a dictionary</returns>
        public Dictionary<string, string> GetSelectorValues()
        {
            if (_selectorData == null)
            {
                _mechanicalSystemAdapter.TryGetSelectorValues(out _selectorData);
            }

            return _selectorData;
        }

        /// <summary>
        /// Provides the 'UnitParameter' values.
        /// </summary>
        /// <returns>The 'UnitParameter' values as a dictionary</returns>
        public Dictionary<string, UnitId> GetUnitData()
        {
            if (_unitData == null)
            {
                _mechanicalSystemAdapter.TryGetUnitValues(out _unitData);
            }
            return _unitData;
        }

        /// <summary>
        /// Provides the 'MechanicalSystemDefinition' definition.
        /// </summary>
        /// <returns>The 'MechanicalSystemDefinition'</returns>
        public MechanicalSystemDefinition GetDefinition()
        {
            return _mechanicalSystemDefinition;
        }

        /// <summary>
        /// Returns the 'ObjectsEditorData' exists information.
        /// </summary>
        /// <returns>True, if the ObjectsEditor Data exists in PDM, else false.</returns>
        public bool ObjectsEditorDataExists
        {
            get
            {
                // The storage is queried on every read, with no caching; a missing or empty
                // collection gives false.
                _mechanicalSystemAdapter.TryGetObjectEditorData(out var objectData);
                if (objectData == null)
                {
                    return false;
                }

                return (objectData.Count > 0);
            }
        }
        /// <summary>
        /// Provides the logic to save the manupolor parameter on the AD storage.
        /// </summary>
        /// <param name="data">The providing parameter.</param>
        public void SaveMechanicalDataInput(ParameterValue data)
        {
            _mechanicalSystemAdapter.SetParameterValue(data);
        }

        /// <summary>
        /// Provides the logic to save the unit of a parameter on the AD storage.
        /// </summary>
        /// <param name="parameterName">The name of the parameter which should be changed</param>
        /// <param name="unitId">The new unit id</param>
        public void SaveUnitDataInput(string parameterName, UnitId unitId)
        {
            _mechanicalSystemAdapter.SetUnitValue(parameterName, unitId);
        }


        /// <summary>
        /// Provides the logic to save the selector data on the AD storage.
        /// </summary>
        /// <param name="name">The selector parameter name.</param>
        /// <param name="value">the selector parameter value.</param>
        public void SaveSelectorData(string name, string value)
        {
            // The helper may replace both the parameter list and the unit dictionary by reference,
            // and the updated versions are passed to the adapter below.
            ParameterHelper.SetParametersAccordingToTheSelector(name, value, ref _mechanicalData, ref _unitData , _mechanicalSystemDefinition.Parameters);
            // The unit parameter (_unitData) might have changed, but with the following SetSelectorValue() call, it is saved.
            _mechanicalSystemAdapter.SetSelectorValue(name, value, _mechanicalData.Where(x => x.IsReadOnly == false).ToList(), _unitData);
        }

        /// <summary>
        /// Receives changed signal of the adapter and notifies the controller to update the PIs.
        /// </summary>
        private void MechanicalSystemAdapterOnParametersHaveChanged()
        {
            HandleChangeOrCreated();
        }

        /// <summary>
        /// Handles change or creation of mechanical system
        /// </summary>
        private void HandleChangeOrCreated()
        {
            // Every refresh replaces the caches wholesale. With no result yet, the data becomes
            // empty lists instead of keeping older data.
            _mechanicalData = _calculateMechanicalSystemControllerStrategy?.Result?.Parameters ??
                              new List<ParameterValue>();
            _parameterDefinitionsWithDependencies = _calculateMechanicalSystemControllerStrategy?.Result?.ParametersWithDependencies ??
                                                    new List<ParameterDefinition>();
            // If a restore fails, the dictionaries are left with whatever TryGet... puts in its
            // out value, which may be null.
            _mechanicalSystemAdapter.TryGetSelectorValues(out _selectorData);
            _mechanicalSystemAdapter.TryGetUnitValues(out _unitData);
            MechanicalDataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Provides the logic to create a GeneralInertiaEditorContoller.
        /// </summary>
        /// <param name="parameterName">Parameter for which to create the inertia editor</param>
        public GeneralInertiaEditorContoller GetInertiaEditorController(string parameterName)
        {
            // A new editor controller is created on each call; the caller owns it, and this class
            // keeps no reference.
            return new GeneralInertiaEditorContoller(_mechanicalSystemAdapter,parameterName);
        }

        /// <inheritdoc cref="IChangeNotifiable.Notify"/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _mechanicalSystemAdapter.Id));
        }

        /// <summary>
        /// Handles the given notifications and takes update actions accordingly.
        /// </summary>
        /// <param name="occurredNotifications">The notifications</param>
        private void HandleMechanicalSystemNotifications(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            // Any registered id in the batch triggers one full refresh; the two ids are not
            // handled differently.
            if (occurredNotifications.GetNotifications()
                .FirstOrDefault(notification => _mechanicalSystemNotifications.Contains(notification.NotificationId)) != null)
            {
                MechanicalSystemAdapterOnParametersHaveChanged();
            }
        }
    }
}
