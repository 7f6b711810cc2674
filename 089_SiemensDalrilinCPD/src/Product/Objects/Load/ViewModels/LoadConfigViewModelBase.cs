using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Common;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Common.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels
{
    /// <summary>
    /// Base view model for device configurations for specific load types (<typeparamref name="TElectricalLoad"/>)
    /// </summary>
    public abstract class LoadConfigViewModelBase<TElectricalLoad> : ConfigPageViewModel, ILoadConfigViewModel
        where TElectricalLoad : ICpdElectricalLoad
    {
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly IDisclaimerService m_DisclaimerService;

        /// <summary>
        /// The electrical load that contains the data of this view model and that will be assigned to the <see cref="LoadFeeder"/> when saving
        /// </summary>
        public TElectricalLoad ElectricalLoad { get; set; }

        /// <summary>
        /// <see cref="LoadFeeder"/> device
        /// </summary>
        public IReadOnlyDevice LoadDevice { get; set; }

        /// <summary>
        /// <see cref="LoadDevice"/>'s group
        /// </summary>
        public IReadOnlyGroup LoadFeederGroup => LoadDevice?.GetGroup();

        /// <summary>
        /// The currently selectable load types
        /// </summary>
        public ObservableCollection<LoadTypeOptionViewModel> AvailableLoadTypeViewModels { get; }

        /// <summary>
        /// The currently selected load type
        /// </summary>
        public virtual CpdElectricalLoadType SelectedLoadType
        {
            // ElectricalLoad must be set before this is read, because the getter dereferences it
            // without a check.
            get => ElectricalLoad.LoadType;
            set
            {
                var oldLoadType = ElectricalLoad.LoadType;
                if (oldLoadType != value)
                {
                    // Load types marked as technical preview need explicit acceptance before the
                    // switch happens.
                    if (m_DisclaimerService?.IsLoadTypeTechPreview(value) == true)
                    {
                        if (!m_DisclaimerService.PromptForTechnicalPreviewAcceptance("DisclaimerTechnicalPreviewFrequencyConverter", "DisclaimerTechnicalPreviewFrequencyConverter"))
                        {
                            // Raising the change on a rejected selection makes a bound selector
                            // fall back to the old type, since the value here never changed.
                            OnPropertyChanged(nameof(SelectedLoadType));
                            return;
                        }
                    }

                    // The subclass performs the switch before the change is announced, so
                    // listeners see the new type.
                    OnDifferentElectricalLoadTypeSelected(oldLoadType, value);

                    OnPropertyChanged(nameof(SelectedLoadType));
                }
            }
        }

        /// <summary>
        /// Indicates whether this configuration requires a technical preview before it can be used
        /// </summary>
        public virtual bool IsTechPreview { get; }

        /// <summary>
        /// Gets or sets the variable indicating whether the expander of the advanced configuration should be expanded.
        /// If <c>true</c> the expander is expanded, otherwise it is collapsed.
        /// </summary>
        public bool ExpandAdvancedConfigration
        {
            get => GetBooleanSessionKey(Constants.ExpandAdvancedConfigration, false, LoadDevice);
            set => SetBooleanSessionKey(Constants.ExpandAdvancedConfigration, value, LoadDevice);
        }

        /// <summary>
        /// Gets or sets the variable indicating whether the expander of the cable characteristics settings should be expanded.
        /// If <c>true</c> the expander is expanded, otherwise it is collapsed.
        /// </summary>
        public bool ExpandCableCharacteristics
        {
            get => GetBooleanSessionKey(Constants.ExpandCableCharacteristics, false, LoadDevice);
            set => SetBooleanSessionKey(Constants.ExpandCableCharacteristics, value, LoadDevice);
        }

        /// <summary>
        /// Gets or sets the variable indicating whether the expander of the basic configuration should be expanded.
        /// If <c>true</c> the expander is expanded, otherwise it is collapsed.
        /// </summary>
        public bool ExpandBasicConfigration
        {
            get => GetBooleanSessionKey(Constants.ExpandBasicConfiguration, true, LoadDevice);
            set => SetBooleanSessionKey(Constants.ExpandBasicConfiguration, value, LoadDevice);
        }

        protected LoadConfigViewModelBase(TElectricalLoad electricalLoad, IReadOnlyDevice loadDevice, ICpdServiceContainer services, IDisclaimerService disclaimerService, ICpdFeatureService featureService)
            : base(services?.Backend.CultureProvider.GetCurrentCulture(), services?.Backend.SessionStorage)
        {
            ElectricalLoad = electricalLoad;
            LoadDevice = loadDevice;
            m_DisclaimerService = disclaimerService;
            m_StatusCalculationService = services?.Backend.StatusCalculationService;

            // A missing feature service is built from the backend features, so load type options
            // can still be computed.
            if (featureService == null)
            {
                // Little overhead, but only needed when used in unit tests.
                featureService = new CpdFeatureService(services?.Backend.Features);
            }

            var loadTypeOptionsProvider = new LoadTypeOptionsProvider(featureService, disclaimerService);
            // Only IEC loads get IEC options; every other load is treated as NEMA.
            var electricalStandard = ElectricalLoad is IElectricalLoadIec ? ElectricalStandard.Iec : ElectricalStandard.UL;
            AvailableLoadTypeViewModels = new ObservableCollection<LoadTypeOptionViewModel>(loadTypeOptionsProvider.GetOptions(electricalStandard));

            // This is fixed at construction from the initial load type and is not recomputed when
            // the type is changed later.
            IsTechPreview = m_DisclaimerService?.IsLoadTypeTechPreview(ElectricalLoad.LoadType) ?? false;
        }

        /// <summary>
        /// Invoked by the service that provides models for the UI element. This service is invoked
        /// when a new model is needed for the <see cref="Siemens.Dalrilin.CPD.Common.TypeBasedContentProvider"/> control.
        /// </summary>
        public virtual void Initialize(IReadOnlyDevice loadDevice)
        {
            // The device is set first, because the parameterless Initialize and the session-key
            // properties read LoadDevice.
            LoadDevice = loadDevice;
            Initialize();
        }

        /// <summary>
        /// Initializes this view model with an existing electrical load object
        /// </summary>
        public virtual void Initialize(ICpdElectricalLoad electricalLoad, IReadOnlyDevice loadDevice)
        {
            // This cast throws InvalidCastException if the load is not a TElectricalLoad.
            ElectricalLoad = (TElectricalLoad)electricalLoad;
            Initialize(loadDevice);
        }

        protected abstract void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType);

        /// <summary>
        /// Allows child types to observe the event of a different <see cref="T:Siemens.Dalrilin.CPD.Common.CpdElectricalLoadType"/> selected.
        /// </summary>
        public virtual void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
        {
        }


        public event EventHandler<LoadTypeChangedEventArgs> LoadTypeChanged;

        public void RaiseLoadTypeChanged(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
        {
            LoadTypeChanged?.Invoke(this, new LoadTypeChangedEventArgs(oldLoadType, newLoadType, graph));
        }

        public virtual void Update()
        {
        }

        internal virtual void ValidateDevice()
        {
            if (HasErrors)
            {
                return;
            }

            // Validation only runs when there are no errors. It then clears a pending
            // voltage-changed status by recording an Ok result for the device. The message is
            // looked up on the group but the result is written for the device.
            if (m_StatusCalculationService.GetMessages(LoadFeederGroup)
                .Any(status => status.CalculationId.Equals(Constants.InfeedSettingsVoltageChangedStatusId, StringComparison.InvariantCultureIgnoreCase)))
            {
                m_StatusCalculationService.UpdateResult(LoadDevice, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), (CalculationResult)DeviceStatusResult.Ok);
            }
        }

        internal virtual void Validate()
        {
            // Errors are validated first, because ValidateDevice returns early while HasErrors is
            // set.
            ValidateErrors();
            ValidateDevice();
        }

    }

    public class LoadTypeChangedEventArgs(
        CpdElectricalLoadType oldLoadType,
        CpdElectricalLoadType newLoadType,
        IGraph graph)
        : EventArgs
    {
        public CpdElectricalLoadType NewLoadType { get; } = newLoadType;
        public CpdElectricalLoadType OldLoadType { get; } = oldLoadType;
        public IGraph Graph { get; } = graph;
    }

}
