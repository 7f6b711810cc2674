/*
 * Drives the choice of a frequency-converter base type for one axis and, when a rotary, non-alien
 * motor is already selected, the follow-up motor reconfiguration. SetBaseTypeSolution stores the
 * chosen data and starts the converter configuration strategy. The strategy's StateChanged event
 * reaches OnFreqConvConfigurationStateChanged, which either applies the converter at once or hands
 * the series id to a ConfigureMotorWithFreqConvSeriesIdController. That inner controller's own
 * success event later applies converter and motor together. Initialize must run before
 * SetBaseTypeSolution or IsMotorSelected is used, because it creates the inner controller and
 * wires all events; Deinitialize removes that wiring. Each public state and result property
 * re-raises a change event so a view can follow progress.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers
{
    public class SetBaseTypeController : IController
    {
        private readonly IAxis _axis;
        private readonly IFrequencyConverter _frequencyConverter;
        private readonly StartConfigurationFreqConvSelectorControllerStrategy _freqConvConfigurationControllerStrategy;
        private readonly StartMotorWithFreqConvConfigurationControllerStrategy _motorConfigurationControllerStrategy;
        private readonly StartMotorWithFreqConvConfigurationControllerStrategy _adapterGearboxConfigurationControllerStrategy;
        private readonly IUpdatedMotorBaseTypeProviderFactory _updatedSelectedMotorBaseTypeFactory;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolio;
        private readonly IPortfolioSelectionSettingsProviderFactory _portfolioSelectionSettingsProviderFactory;

        /// <summary>
        /// Set by SetBaseTypeSolution and read by both success handlers and by
        /// SetBaseTypeAndOptions; while it is null, the handlers only mirror the state and apply
        /// nothing.
        /// </summary>
        private FreqConvBasetypeData _freqConvBaseTypeData;

        /// <summary>
        /// Starts as ServiceSucceeded, so the first change event fires only once the strategy
        /// reports a different state.
        /// </summary>
        private SearchServiceState _freqConvConfigurationState = SearchServiceState.ServiceSucceeded;

        /// <summary>
        /// Mirrors the converter strategy state. The setter raises
        /// FreqConvConfigurationStateChanged only when the value differs, so a repeated state is
        /// silent; the other state and result properties below follow the same pattern.
        /// </summary>
        public SearchServiceState FreqConvConfigurationState
        {
            get => _freqConvConfigurationState;
            set
            {
                if (value != _freqConvConfigurationState)
                {
                    _freqConvConfigurationState = value;
                    FreqConvConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private IConfiguration _freqConvConfigurationResult;

        /// <summary>
        /// Configuration returned by the converter strategy. Besides notifying listeners, its
        /// backing field is the converter configuration passed on when the motor path completes in
        /// OnMotorConfigurationStateChanged.
        /// </summary>
        public IConfiguration FreqConvConfigurationResult
        {
            get => _freqConvConfigurationResult;
            set
            {
                if (_freqConvConfigurationResult != value)
                {
                    _freqConvConfigurationResult = value;
                    FreqConvConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private SearchServiceState _motorConfigurationState = SearchServiceState.ServiceSucceeded;

        public SearchServiceState MotorConfigurationState
        {
            get => _motorConfigurationState;
            set
            {
                if (_motorConfigurationState != value)
                {
                    _motorConfigurationState = value;
                    MotorConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Forwarded from the inner controller by OnAdapterGearboxConfigurationResultChanged; it is
        /// also passed directly to SetBaseTypeAndOptions on the motor path.
        /// </summary>
        private IConfiguration _adapterGearboxConfigurationResult;

        public IConfiguration AdapterGearboxConfigurationResult
        {
            get => _adapterGearboxConfigurationResult;
            set
            {
                if (_adapterGearboxConfigurationResult != value)
                {
                    _adapterGearboxConfigurationResult = value;
                    AdapterGearboxConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private IConfiguration _motorConfigurationResult;

        public IConfiguration MotorConfigurationResult
        {
            get => _motorConfigurationResult;
            set
            {
                if (_motorConfigurationResult != value)
                {
                    _motorConfigurationResult = value;
                    MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Created in Initialize; until then IsMotorSelected and every motor handler dereference a
        /// null field.
        /// </summary>
        private ConfigureMotorWithFreqConvSeriesIdController _configureMotorWithFreqConvSeriesIdController;

        public bool IsMotorSelected => _configureMotorWithFreqConvSeriesIdController.IsMotorSelected;

        /// <summary>
        /// Together with IsMotorSelected, these decide in OnFreqConvConfigurationStateChanged
        /// whether the motor is reconfigured; a linear motor or an alien motor skips that step and
        /// only the converter is applied.
        /// </summary>
        public bool IsMotorLinear => _axis.IsAxis4LinearMotor();

        public bool IsAxisWithAlienMotor => _axis.IsAxisWithAlienMotor();

        public event EventHandler FreqConvConfigurationStateChanged;
        public event EventHandler FreqConvConfigurationResultChanged;
        public event EventHandler AdapterGearboxConfigurationResultChanged;

        public event EventHandler MotorConfigurationStateChanged;
        public event EventHandler MotorConfigurationResultChanged;

        /// <summary>
        /// The converter is read from the axis once, here; if the axis is null it stays null and
        /// SetBaseTypeAndOptions then writes nothing. The motor and adapter-gearbox strategies
        /// share one type but are kept apart and both handed to the inner controller.
        /// </summary>
        public SetBaseTypeController(IAxis axis, StartConfigurationFreqConvSelectorControllerStrategy freqConvConfigurationControllerStrategy,
            StartMotorWithFreqConvConfigurationControllerStrategy motorConfigurationControllerStrategy, StartMotorWithFreqConvConfigurationControllerStrategy adapterGearboxConfigurationControllerStrategy,
            IUpdatedMotorBaseTypeProviderFactory updatedSelectedMotorBaseTypeFactory,
            IDBAdapterForFreqConv dbAdapterForFreqConv, IDBAdapterForPortfolioSelection dbAdapterForPortfolio, IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory)
        {
            _axis = axis;
            _frequencyConverter = axis?.GetFrequencyConverter();
            _freqConvConfigurationControllerStrategy = freqConvConfigurationControllerStrategy;
            _updatedSelectedMotorBaseTypeFactory = updatedSelectedMotorBaseTypeFactory;
            _motorConfigurationControllerStrategy = motorConfigurationControllerStrategy;
            _adapterGearboxConfigurationControllerStrategy = adapterGearboxConfigurationControllerStrategy;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _dbAdapterForPortfolio = dbAdapterForPortfolio;
            _portfolioSelectionSettingsProviderFactory = portfolioSelectionSettingsProviderFactory;
        }

        public void Initialize()
        {
            // The motor data bundle carries only the converter DB adapter, the converter portfolio
            // settings provider for this axis id and the axis's selected control mode; every other
            // slot is null.
            _configureMotorWithFreqConvSeriesIdController = new ConfigureMotorWithFreqConvSeriesIdController(_axis, _motorConfigurationControllerStrategy, _adapterGearboxConfigurationControllerStrategy,
                _updatedSelectedMotorBaseTypeFactory, new FCDataForMotor(_dbAdapterForFreqConv, null, null, null,
                    null, null, null, _portfolioSelectionSettingsProviderFactory.GetFreqConvPortfolioSelectionSettingsProvider(_axis.Id), null, _axis.GetSelectedControlMode()));
            // Handlers are attached before the inner Initialize call, so events raised during that
            // call already reach this controller.
            _configureMotorWithFreqConvSeriesIdController.ConfigurationStateChanged += OnMotorConfigurationStateChanged;
            _configureMotorWithFreqConvSeriesIdController.MotorConfigurationResultChanged += OnMotorConfigurationResultChanged;
            _configureMotorWithFreqConvSeriesIdController.AdapterGearboxConfigurationResultChanged += OnAdapterGearboxConfigurationResultChanged;
            _configureMotorWithFreqConvSeriesIdController.Initialize();

            _freqConvConfigurationControllerStrategy.ResultChanged += OnFreqConvConfigurationResultChanged;
            _freqConvConfigurationControllerStrategy.StateChanged += OnFreqConvConfigurationStateChanged;
        }

        /// <summary>
        /// Removes exactly the handlers Initialize added, then shuts down the inner controller; it
        /// relies on Initialize having created that controller.
        /// </summary>
        public void Deinitialize()
        {
            _freqConvConfigurationControllerStrategy.ResultChanged -= OnFreqConvConfigurationResultChanged;
            _freqConvConfigurationControllerStrategy.StateChanged -= OnFreqConvConfigurationStateChanged;

            _configureMotorWithFreqConvSeriesIdController.ConfigurationStateChanged -= OnMotorConfigurationStateChanged;
            _configureMotorWithFreqConvSeriesIdController.MotorConfigurationResultChanged -= OnMotorConfigurationResultChanged;
            _configureMotorWithFreqConvSeriesIdController.AdapterGearboxConfigurationResultChanged -= OnAdapterGearboxConfigurationResultChanged;
            _configureMotorWithFreqConvSeriesIdController.Deinitialize();
        }

        /// <summary>
        /// Copies the strategy's configuration into FreqConvConfigurationResult; a missing result
        /// or configuration yields null.
        /// </summary>
        private void OnFreqConvConfigurationResultChanged(object sender, EventArgs e)
        {
            if (_freqConvConfigurationControllerStrategy == null)
            {
                return;
            }

            FreqConvConfigurationResult = _freqConvConfigurationControllerStrategy?.StartConfigurationFreqConvSelectorResult?.Configuration;
        }

        /// <summary>
        /// On success with base type data present, the result is published first. A selected
        /// rotary, non-alien motor is then reconfigured for the chosen series id, and applying
        /// waits for OnMotorConfigurationStateChanged; otherwise the converter alone is applied
        /// now. Example: a motor is selected but linear, so SetBaseTypeAndOptions runs immediately
        /// without motor data. The state is mirrored last, so listeners see ServiceSucceeded only
        /// after result and apply step; any other state is mirrored without applying anything.
        /// </summary>
        private void OnFreqConvConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_freqConvConfigurationControllerStrategy == null)
            {
                return;
            }

            if (_freqConvConfigurationControllerStrategy.StartConfigurationFreqConvSelectorState == SearchServiceState.ServiceSucceeded && _freqConvBaseTypeData != null)
            {
                FreqConvConfigurationResult = _freqConvConfigurationControllerStrategy.StartConfigurationFreqConvSelectorResult?.Configuration;

                if (IsMotorSelected && !IsMotorLinear && !IsAxisWithAlienMotor)
                {
                    _configureMotorWithFreqConvSeriesIdController.ConfigureMotor(_freqConvBaseTypeData.SeriesId);
                }
                else
                {
                    SetBaseTypeAndOptions(FreqConvConfigurationResult);
                }
            }

            FreqConvConfigurationState = _freqConvConfigurationControllerStrategy.StartConfigurationFreqConvSelectorState;
        }

        /// <summary>
        /// The guard tests the adapter-gearbox strategy field, but the forwarded value comes from
        /// the inner controller.
        /// </summary>
        private void OnAdapterGearboxConfigurationResultChanged(object sender, EventArgs e)
        {
            if (_adapterGearboxConfigurationControllerStrategy == null)
            {
                return;
            }

            AdapterGearboxConfigurationResult = _configureMotorWithFreqConvSeriesIdController.AdapterGearboxConfigurationResult;
        }


        private void OnMotorConfigurationResultChanged(object sender, EventArgs e)
        {
            if (_motorConfigurationControllerStrategy == null)
            {
                return;
            }

            MotorConfigurationResult = _configureMotorWithFreqConvSeriesIdController.MotorConfigurationResult;
        }

        /// <summary>
        /// Second half of the motor path. When the inner controller succeeds with motor base type
        /// information and converter data is set, converter and motor are applied together using
        /// the stored converter configuration. As in the converter handler, the state is mirrored
        /// afterwards.
        /// </summary>
        private void OnMotorConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_motorConfigurationControllerStrategy == null)
            {
                return;
            }

            if (_configureMotorWithFreqConvSeriesIdController.ConfigurationState == SearchServiceState.ServiceSucceeded && _configureMotorWithFreqConvSeriesIdController.MotorBaseTypeInformation != null && _freqConvBaseTypeData != null)
            {
                SetBaseTypeAndOptions(_freqConvConfigurationResult, _configureMotorWithFreqConvSeriesIdController.MotorBaseTypeInformation, _configureMotorWithFreqConvSeriesIdController.MotorConfigurationResult, _configureMotorWithFreqConvSeriesIdController.AdapterGearboxConfigurationResult);
            }

            MotorConfigurationState = _configureMotorWithFreqConvSeriesIdController.ConfigurationState;
        }

        /// <summary>
        /// The argument must be a FreqConvBasetypeData: null throws ArgumentNullException, and
        /// another type throws InvalidCastException from the cast. The data is stored before the
        /// calculation starts so the handlers find it when the strategy reports.
        /// </summary>
        public void SetBaseTypeSolution(BaseBaseTypeData baseTypeData)
        {
            _freqConvBaseTypeData = (FreqConvBasetypeData)baseTypeData ?? throw new ArgumentNullException(nameof(baseTypeData));
            _freqConvConfigurationControllerStrategy.StartCalc(baseTypeData);
        }

        /// <summary>
        /// Builds the product id and base type information from the stored base type data and
        /// writes them to the model, so _freqConvBaseTypeData must be set. With a motor selected
        /// and motor information given, the axis sets the converter and updates the motor in one
        /// call. Otherwise, including the converter-only call from
        /// OnFreqConvConfigurationStateChanged, only the converter's base type and options are set.
        /// </summary>
        internal void SetBaseTypeAndOptions(IConfiguration freqConvConfiguration, MotorBasetypeInformation motorBasetypeInformation = null, IConfiguration motorConfiguration = null, IConfiguration adapterGearboxConfiguration = null)
        {
            var selectedFreqConvProductId = new FreqConvProductId(_freqConvBaseTypeData.OrderNumber,
                _freqConvBaseTypeData.SeriesId,
                _freqConvBaseTypeData.Series,
                _freqConvBaseTypeData.ShortOptions,
                _freqConvBaseTypeData.CoolingMethod,
                _freqConvBaseTypeData.IpProtection,
                _freqConvBaseTypeData.MainPhases,
                _freqConvBaseTypeData.MainsFrequency,
                _freqConvBaseTypeData.ReferenceVoltage);

            // Empty string when the portfolio adapter is missing or returns null for this series
            // id.
            var seriesDesignation = _dbAdapterForPortfolio?.GetFreqConvSeriesShortName(_freqConvBaseTypeData.SeriesId) ?? string.Empty;

            var basetypeInformation = new FreqConvBasetypeInformation(_freqConvBaseTypeData.DataId,
                selectedFreqConvProductId,
                _freqConvBaseTypeData.Series,
                _freqConvBaseTypeData.MaxDcLinkVoltage,
                _freqConvBaseTypeData.RatedCurrent.Value,
                _freqConvBaseTypeData.MaxCurrent.Value,
                seriesDesignation);

            // With no converter on the axis, nothing is written and no error is raised.
            if (_frequencyConverter != null)
            {
                if (IsMotorSelected && motorBasetypeInformation != null)
                {
                    _axis.SetFreqConvAndUpdateMotor(basetypeInformation, freqConvConfiguration, motorBasetypeInformation, motorConfiguration, adapterGearboxConfiguration);
                }
                else
                {
                    _frequencyConverter.SetSelectedBaseTypeAndOptions(basetypeInformation, freqConvConfiguration);
                }
            }
        }
    }
}
