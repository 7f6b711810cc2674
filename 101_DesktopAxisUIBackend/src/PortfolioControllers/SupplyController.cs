/*
 * Exposes one axis's supply settings (voltages, phases, frequency, country preselection,
 * short-term fluctuation) to the UI and writes changes back. Every write goes through the
 * transform controller as TransformAllInScope(...).Save() on the axis id, while reads come from a
 * snapshot of the portfolio settings that HandleChange rebuilds before raising DataChanged.
 * Initialize must run before notifications are expected: it subscribes to axis notifications and
 * to the current frequency converter, loads the country list and builds the first snapshot.
 * Deinitialize drops every subscription and forgets the converter id.
 */
using Shared.Axis.ApplicationServices.SS_GetCountrySelection;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Shared.Axis.DomainModel.Transformation.Descriptors;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public sealed class SupplyController : ISupplyController, IChangeNotifiable
    {
        private readonly IAxis _axis;
        private readonly IPortfolioSettings _portfolioSettings;
        /// <summary>
        /// Id of the frequency converter this controller is currently subscribed to, or null when
        /// there is none, so the subscription can be removed when the converter changes.
        /// </summary>
        private string? _freqConvId;

        private readonly IServiceBase<GetCountrySelectionInput, GetCountrySelectionResult> _getCountrySelectionService;
        private readonly IAxisTransformController _transformController;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Both this set and the portfolio set are registered against the axis id, which is why
        /// Initialize merges them into one Register call.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            (int)AxisNotifications.RegulatedPowerSupplyChanged
        };

        private readonly HashSet<int> _portfolioNotifications = new()
        {
            (int)AxisNotifications.SupplySystemChanged,
            (int)AxisNotifications.CountryPreselectionChanged,
            (int)AxisNotifications.ShortTermFluctuationsChanged
        };

        /// <summary>
        /// Registered against the frequency converter's id, not the axis id.
        /// </summary>
        private readonly HashSet<int> _freqConvNotifications = new()
        {
            (int)ConverterNotifications.SupplyVoltageChanged
        };

        public event EventHandler? DataChanged;
        public VoltageInformation VoltageInformation { get; private set; }

        public IEnumerable<CountryPreselectionInformations> CountryPreselections { get; private set; }

        public string CountryPreselectionId { get; private set; }

        public double CalculatedMinUndervoltage { get; private set; }


        public SupplyController(IAxis? axis, IServiceBase<GetCountrySelectionInput, GetCountrySelectionResult> getCountrySelectionService, IAxisTransformController transformController,
            IChangeObserver changeObserver)
        {
            _axis = axis!;
            _portfolioSettings = axis?.GetPortfolioSettings()!;
            _getCountrySelectionService = getCountrySelectionService;
            _transformController = transformController;
            _changeObserver = changeObserver;
            // Placeholder values (both voltages 0, 3 phases, frequency 50) that stay visible until
            // Initialize calls HandleChange and replaces them with the real settings.
            VoltageInformation = new VoltageInformation(new NumericInputValue(new Siemens.Sizer.Significance.SZDouble(0), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.SpecificPortfolioSupplyVoltage, false), new NumericInputValue(new Siemens.Sizer.Significance.SZDouble(0), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.SpecificPortfolioSupplyVoltage, false), 3, 50);
        }

        public void Initialize()
        {
            var ids = new HashSet<int>(_axisNotifications.Concat(_portfolioNotifications));
            _changeObserver.Register(this, _axis!.Id, ids);

            // Done before HandleChange so the converter subscription already exists when the first
            // snapshot is published.
            RegisterForFreqConvEvents();

            // The country list is loaded only here and is not refreshed by later notifications.
            UpdateCountryPreselectionInformations();
            HandleChange();
        }

        public void Deinitialize()
        {
            _changeObserver.UnRegisterAll(this);
            _freqConvId = null;
        }

        /// <summary>
        /// Every notification, whatever its id, leads to a full HandleChange refresh.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            if (notifications.ContainsAnyNotifications((int)AxisNotifications.RegulatedPowerSupplyChanged))
            {
                // A changed regulated supply can mean a different converter, so the old converter
                // subscription is removed first and then one is made for the converter the axis
                // has now.
                UnRegisterFromFreqConvEvents();
                RegisterForFreqConvEvents();
            }

            HandleChange();
        }

        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }

        private void RegisterForFreqConvEvents()
        {
            var freqConv = _axis!.GetFrequencyConverter();
            var freqConvId = freqConv?.Id;
            // If the axis has no converter or its id is empty, nothing is registered and
            // _freqConvId is left unchanged.
            if (!string.IsNullOrEmpty(freqConvId))
            {
                _changeObserver.Register(this, freqConvId, _freqConvNotifications);
                _freqConvId = freqConvId;
            }
        }

        private void UnRegisterFromFreqConvEvents()
        {
            if (!string.IsNullOrEmpty(_freqConvId))
            {
                _changeObserver.UnRegister(this, _freqConvId);
                _freqConvId = null;
            }
        }

        public void SetNumericInputPermanentlyDivergentSupplyVoltage(NumericInputValue value)
        {
            // Keeps the current standard voltage and replaces only the permanently divergent
            // voltage; a null value or null domain value is sent as 0. The snapshot is refreshed
            // only when the resulting notification arrives.
            var supplyVoltageTransform = new ChangeSupplySystem(VoltageInformation.NumericInputStandardVoltageOfSupplySystem.DomainValue ?? new Siemens.Sizer.Significance.SZDouble(0), value?.DomainValue ?? new Siemens.Sizer.Significance.SZDouble(0), VoltageInformation.Frequency, VoltageInformation.MainsPhases);
            _transformController.TransformAllInScope(_axis!.Id, supplyVoltageTransform)
                .Save();
        }

        /// <summary>
        /// A null info is ignored without writing anything.
        /// </summary>
        public void SetSupplySystem(SupplySystemInformations info)
        {
            if (info == null)
            {
                return;
            }

            var voltage = new Siemens.Sizer.Significance.SZDouble(info.Voltage);

            // The same voltage is passed as both the standard and the permanently divergent
            // voltage, so choosing a supply system removes any divergence.
            var supplyVoltageTransform = new ChangeSupplySystem(voltage, voltage, info.Frequency, info.Phases);
            _transformController.TransformAllInScope(_axis!.Id, supplyVoltageTransform)
                .Save();

            // Refreshes the snapshot directly rather than waiting for the notification.
            HandleChange();
        }

        public void SetCountryPreselection(CountryPreselectionInformations info)
        {
            // The default entry is not applied as a transform; it removes the preselection from
            // the portfolio settings and returns without refreshing.
            if (info.IsDefault)
            {
                _portfolioSettings.RemoveCountryPreselection();
                return;
            }

            // Relies on SupplySystem and LowestSupplyVoltage being set for every non-default
            // entry; a null lowest voltage domain value is sent as 0.
            var voltage = new Siemens.Sizer.Significance.SZDouble((double)info.SupplySystem!.Voltage);



            var countryPreselectionTransform = new ChangeCountryPreSelection(
                info.Country,
                voltage,
                info.LowestSupplyVoltage!.DomainValue ?? new Siemens.Sizer.Significance.SZDouble(0),
                info.SupplySystem.Frequency,
                info.SupplySystem.Phases);
            _transformController.TransformAllInScope(_axis!.Id, countryPreselectionTransform)
                .Save();
        }

        /// <summary>
        /// Read from the portfolio settings on each call, not from the snapshot.
        /// </summary>
        public bool GetFlutoationEnabled()
        {
            return _portfolioSettings.GetShortTermFluctuationsEnabled();
        }

        public void SetFlutoationEnabled(bool value)
        {
            var latestVersionTransformFluctuation = new ChangeShortTermFluctuationEnabled(value);
            _transformController.TransformAllInScope(_axis!.Id, latestVersionTransformFluctuation)
                .Save();
        }

        public void SetFluctioationPercent(int value)
        {
            var latestVersionTransformFluctuation = new ChangeShortTermFluctuationPercent(value);
            _transformController.TransformAllInScope(_axis!.Id, latestVersionTransformFluctuation)
                .Save();
        }

        public int GetFluctioationPercent()
        {
            return _portfolioSettings.GetShortTermFluctationPercent();
        }

        private void HandleChange()
        {
            // All snapshot properties are replaced before DataChanged is raised, so handlers that
            // read them see a consistent set of values.
            CountryPreselectionId = _portfolioSettings.GetCountryPreselectionId();
            VoltageInformation = new VoltageInformation(NumericInputFactory.CreateStandardVoltageOfSupplySystemNumericInput(_portfolioSettings), NumericInputFactory.CreatePermanentlyDivergentSupplyVoltageNumericInput(_portfolioSettings), _portfolioSettings.GetMainsPhases(), _portfolioSettings.GetFrequency());
            CalculatedMinUndervoltage = _portfolioSettings.GetCalculatedMinTempUndervoltage();
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateCountryPreselectionInformations()
        {
            var result = _getCountrySelectionService.RequestSync(new GetCountrySelectionInput());
            var models = result.CountrySelections;
            // The list handed to the helper holds the default entry first, followed by one entry
            // per country returned by the service; the final order is decided by
            // CountriesSequenceHelper.
            var options = new List<CountryPreselectionInformations>()
            {
                ModelFactory.CreateDefaultCountryPreselection()
            };

            options.AddRange(models.Select(ModelFactory.CreateCountryPreselectionInformations));
            CountryPreselections = CountriesSequenceHelper.SortAndAddDefault(options);
        }
    }
}
