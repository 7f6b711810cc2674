/*
 * Drives configuration and device selection for an IEC feeder whose motor is switched directly,
 * either by classic controls or by a hybrid starter. Each Selected* property writes straight into
 * FeederIec. When one choice narrows another, the setter re-checks the dependent selection inside
 * the saving disabler's scope before raising change notifications. Calculate validates the load,
 * queries the helper that matches the switching technology, and passes the first result to
 * CreateDevices. CreateDevices then creates the feeder's devices, or deletes them when there is no
 * result, inside a plugin command and saves the graph.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Shared.Units;
using System.Text;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    /// <summary>
    /// Extends the IEC configure base with an ET200SP slot view model, which exists only for hybrid
    /// starters, and with the selection and creation helpers built in the constructor.
    /// </summary>
    public class FeederIecMotorDirectOnlineConfigureViewModel : FeederIecConfigureBaseViewModel<object>
    {
        private ET200SPSelectionViewModel m_ET200SPSelectionViewModel;
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        private readonly IecDirectOnlineDeviceCreationHelper m_DeviceCreationHelper;
        private readonly IecDirectOnlineClassicControlsDeviceSelectionHelper m_ClassicControlsDeviceSelectionHelper;
        private readonly IInfeedIecHelper m_InfeedIecHelper;
        
        /// <summary>
        /// A new command is built on each read; a null parameter is ignored and leaves the voltage
        /// unchanged.
        /// </summary>
        public ICommand ControlSupplyVoltageSelectedCommand =>
            new DelegateCommand<int?>(param =>
                {
                    if (param.HasValue)
                    {
                        SelectedControlSupplyVoltage = param.Value;
                    }
                });

        /// <summary>
        /// Overload class None is offered only for hybrid starters, so this stays false for classic
        /// controls even if None is stored.
        /// </summary>
        public bool IsOverloadClassNone => SelectedOverloadClass == CpdOverloadClass.None && IsHybridStarted;

        public bool IsHybridStarted => SelectedSwitchingTechnology == FeederSwitchingTechnology.Hybrid;

        /// <summary>
        /// ??= caches only a non-null instance. While the technology is not hybrid, the getter
        /// returns null and tries again on the next read; once built, the instance is kept.
        /// </summary>
        public ET200SPSelectionViewModel ET200SPSelectionViewModel => m_ET200SPSelectionViewModel ??= GetEt200SPSelectionViewModel();
        
        public IEnumerable<FeederSwitchingTechnology> AvailableSwitchingTechnologies
        {
            get
            {
                var switchingTechnologies = new List<FeederSwitchingTechnology>();
                // Example: a continuous motor of 4 kW gets ClassicControls and Hybrid, while a
                // non-continuous 7.5 kW motor gets neither and falls back to None. The 5.5 kW
                // limit is inclusive.
                if (ElectricalLoad.OperatingMode == MotorOperatingMode.Continuous)
                {
                    switchingTechnologies.Add(FeederSwitchingTechnology.ClassicControls);
                }
                if (ElectricalLoad.Power <= 5.5.As(Unit.KiloWatt))
                {
                    switchingTechnologies.Add(FeederSwitchingTechnology.Hybrid);
                }

                if (!switchingTechnologies.Any())
                {
                    switchingTechnologies.Add(FeederSwitchingTechnology.None);
                }

                return switchingTechnologies;
            }
        }
        
        [ShouldTriggerSave]
        [OneOf(nameof(AvailableSwitchingTechnologies), "SelectValueRequest")]
        public FeederSwitchingTechnology SelectedSwitchingTechnology
        {
            get => FeederIec.SwitchingTechnology;
            set
            {
                // Returning on an unchanged value skips the cascade, the notifications and
                // Refresh.
                if (FeederIec.SwitchingTechnology == value)
                {
                    return;
                }

                // The new technology is stored first because SetStartType and
                // SetOverloadProtection read SelectedSwitchingTechnology.
                FeederIec.SwitchingTechnology = value;
                
                // The dependent updates run inside the disabler's scope, which the using block
                // disposes even if one of them throws.
                using (m_SavingDisabler.DisableScope())
                {
                    SetStartType();
                    SetOverloadProtection();
                }

                OnPropertyChanged(nameof(SelectedSwitchingTechnology));
                // Refresh also refreshes the ET200SP view model, whose existence depends on the
                // technology.
                Refresh();
            }
        }
        
        public bool IsControlSupplyVoltageIntegratedInMotorStarter => FeederIec.IsControlSupplyVoltageIntegratedInMotorStarter();
        
        public bool IsProtectionTypeIntegratedInMotorStarter => FeederIec.IsProtectionTypeIntegratedInMotorStarter();

        public bool IsFailSafeSupportSelectionSupported => FeederIec.IsFailSafeSupportSelectionSupported();

        public IEnumerable<StartType> AvailableStartTypes
        {
            get
            {
                List<StartType> startTypes = new List<StartType>
                {
                    StartType.Direct,
                    StartType.StarDelta
                };

                if (SelectedProtectionType != ProtectionType.MotorProtectiveCircuitBreaker && SelectedSwitchingTechnology != FeederSwitchingTechnology.Hybrid)
                {
                    startTypes.Add(StartType.Direct);
                }

                return startTypes;
            }
        }

        [ShouldTriggerSave]
        [CustomValidation(typeof(FeederIecConfigureViewModelValidator), "ValidatedSelectedStartType")]
        public StartType SelectedStartType
        {
            get => FeederIec.StartType;
            set
            {
                FeederIec.StartType = value;

                using (m_SavingDisabler.DisableScope())
                {
                    SetOverloadProtection();
                }

                OnPropertyChanged(nameof(SelectedStartType));
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        public static bool IsLoadSoftStarterType => false;
        
        public static bool OverloadProtectionVisibility => true;

        public static IEnumerable<ProtectionType> AvailableProtectionTypes => new[]
        {
            ProtectionType.MotorProtectiveCircuitBreaker,
            ProtectionType.CircuitBreakerAndOverloadRelay
        };

        [ShouldTriggerSave]
        public ProtectionType SelectedProtectionType
        {
            // With no FeederIec the getter reports CircuitBreakerAndOverloadRelay.
            get => FeederIec?.ProtectionType ?? ProtectionType.CircuitBreakerAndOverloadRelay;
            set
            {
                FeederIec.ProtectionType = value;

                // Start type and overload protection are re-checked in that order, so the overload
                // list is built from the start type as it stands after SetStartType.
                using (m_SavingDisabler.DisableScope())
                {
                    SetStartType();
                    SetOverloadProtection();
                }

                OnPropertyChanged(nameof(SelectedProtectionType));
                OnDeviceSelectionRelevantParameterChanged();
                // The fused temperature warning depends on the protection type, so it is raised
                // here as well as from SelectedTemperature.
                OnPropertyChanged(nameof(ShowFeederTemperatureWarningFused));
                OnPropertyChanged(nameof(AvailableStartTypes));
            }
        }

        /// <summary>
        /// Called by the switching-technology and protection-type setters after the new value is
        /// stored, since both values feed AvailableStartTypes.
        /// </summary>
        void SetStartType()
        {
            OnPropertyChanged(nameof(AvailableStartTypes));
            if ((SelectedProtectionType == ProtectionType.MotorProtectiveCircuitBreaker || SelectedSwitchingTechnology == FeederSwitchingTechnology.Hybrid) && SelectedStartType == StartType.Direct)
            {
                SelectedStartType = StartType.Direct;
            }
        }

        /// <summary>
        /// The overload protections for the start type (SupportedValuesIecFeeder); a hybrid starter has its own in the
        /// motor starter, and a fuse-only feeder has no circuit breaker to hold one. Each default of
        /// FeederDefaultsIecHelper.GetDefaultOverloadProtection is in this list.
        /// </summary>
        public IEnumerable<CpdOverloadProtection> AvailableOverloadProtections =>
            SelectedSwitchingTechnology == FeederSwitchingTechnology.Hybrid
                ? new[] { CpdOverloadProtection.InMotorStarter }
                : SupportedValuesIecFeeder.GetOverloadProtections(SelectedStartType)
                    .Where(p => SelectedProtectionType != ProtectionType.Fused || p != CpdOverloadProtection.InMCB).ToList();

        /// <summary>
        /// Keeps the stored protection while the current list still holds it; otherwise replaces it
        /// with the default for the technology, protection type and start type. Example: switching
        /// to hybrid leaves only InMotorStarter in the list, so a stored InMCB is replaced.
        /// </summary>
        void SetOverloadProtection()
        {
            OnPropertyChanged(nameof(AvailableOverloadProtections));
            if (!AvailableOverloadProtections.Contains(SelectedOverloadProtection))
            {
                // Assigning through the property raises its notifications and
                // OnDeviceSelectionRelevantParameterChanged.
                SelectedOverloadProtection = FeederDefaultsIecHelper.GetDefaultOverloadProtection(
                    SelectedSwitchingTechnology, SelectedProtectionType, SelectedStartType);
            }
        }

        [ShouldTriggerSave]
        public CpdOverloadProtection SelectedOverloadProtection
        {
            get => FeederIec.OverloadProtection;
            set
            {
                FeederIec.OverloadProtection = value;

                OnPropertyChanged(nameof(SelectedOverloadProtection));
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        public IEnumerable<CpdCoordinationType> AvailableCoordinationTypes
        {
            get
            {
                // As an iterator, the list is rebuilt on every enumeration: hybrid yields only
                // CoordType1, and classic controls yield CoordType1 and CoordType2.
                yield return CpdCoordinationType.CoordType1;

                if (SelectedSwitchingTechnology != FeederSwitchingTechnology.Hybrid)
                    yield return CpdCoordinationType.CoordType2;
            }
        }

        [ShouldTriggerSave]
        public CpdCoordinationType SelectedCoordinationType
        {
            get => FeederIec.CoordinationType;
            set
            {
                FeederIec.CoordinationType = value;

                OnPropertyChanged(nameof(SelectedCoordinationType));
                OnDeviceSelectionRelevantParameterChanged();
                SetupSldView();
            }
        }

        [ShouldTriggerSave]
        public bool HasFailSafeSupport
        {
            get => FeederIec.HasFailSafeSupport;
            set
            {
                FeederIec.HasFailSafeSupport = value;
                OnPropertyChanged(nameof(HasFailSafeSupport));
            }
        }

        public bool IsFailSafeSelectable
        {
            // Fail-safe is selectable only for hybrid starters that have no switching device whose
            // article is a 3RK motor starter.
            get => IsHybridStarted && !FeederIec.SwitchingDevices.Any(d => d.Article.Is3RKMotorStarter());
        }

        public IEnumerable<CpdOverloadClass> AvailableOverloadClasses
        {
            get
            {
                // Class10 is in both lists, which is why UpdateSupportedValues falls back to it.
                if (SelectedSwitchingTechnology == FeederSwitchingTechnology.Hybrid)
                {
                    yield return CpdOverloadClass.None;
                    yield return CpdOverloadClass.Class5;
                    yield return CpdOverloadClass.Class10;
                }
                else
                {
                    yield return CpdOverloadClass.Class5;
                    yield return CpdOverloadClass.Class10;
                    yield return CpdOverloadClass.Class20;
                    yield return CpdOverloadClass.Class30;
                    yield return CpdOverloadClass.Class40;
                }
            }
        }

        [ShouldTriggerSave]
        [OneOf(nameof(AvailableOverloadClasses), "SelectValueRequest")]
        public CpdOverloadClass SelectedOverloadClass
        {
            get => FeederIec.OverloadClass;
            set
            {
                FeederIec.OverloadClass = value;
                OnPropertyChanged(nameof(SelectedOverloadClass));
                // IsOverloadClassNone depends on this value, so it is announced too.
                OnPropertyChanged(nameof(IsOverloadClassNone));
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        [ShouldTriggerSave]
        [CustomValidation(typeof(FeederIecConfigureViewModelValidator), "ValidateSelectedTemperature")]
        public int SelectedTemperature
        {
            // The temperature is stored as a ValueWithUnit in degrees Celsius and read back as a
            // whole number in the same unit.
            get => FeederIec.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            set
            {
                FeederIec.AirTemperatureInsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
                OnPropertyChanged(nameof(SelectedTemperature));
                OnPropertyChanged(nameof(ShowFeederTemperatureWarningFused));
            }
        }

        public FeederIecMotorDirectOnlineConfigureViewModel(FeederViewModelArgs args, IIecDeviceSelector iecDeviceSelector)
            : base(args)
        {
            ArgumentNullException.ThrowIfNull(args, nameof(args));

            // The infeed and hybrid starter helpers come from the shared Cpd args. The two
            // direct-online helpers are created per view model, and the classic controls helper
            // gets the IIecDeviceSelector passed in (the container supplies an IecBaseDOlFilter).
            m_InfeedIecHelper = args.Cpd.Iec.InfeedHelper;
            m_HybridStarterHelper = args.Cpd.Common.HybridStarterHelper;
            m_DeviceCreationHelper = new IecDirectOnlineDeviceCreationHelper(m_Services,
                args.Cpd.Iec.FeederDevicesCreator);
            m_ClassicControlsDeviceSelectionHelper = new IecDirectOnlineClassicControlsDeviceSelectionHelper(args.Cyravex.Services.Backend, iecDeviceSelector);
            Update();
            // Brings the stored start type, overload class and overload protection into the
            // current option lists at construction.
            UpdateSupportedValues();
        }

        private ET200SPSelectionViewModel GetEt200SPSelectionViewModel()
        {
            return FeederIec.SwitchingTechnology != FeederSwitchingTechnology.Hybrid
                ? null
                : new ET200SPSelectionViewModel(FeederIec, m_Services, m_PluginCommandFactory, m_TextProvider, m_InfeedIecHelper, m_HybridStarterHelper);
        }

        void UpdateSupportedValues()
        {
            // Writes FeederIec directly and so bypasses the setters' cascades; only start type and
            // overload class are announced at the end.
            using (m_SavingDisabler.DisableScope())
            {
                if (!AvailableStartTypes.Contains(FeederIec.StartType))
                {
                    // Falls back to the first start type, Direct.
                    FeederIec.StartType = AvailableStartTypes.FirstOrDefault();
                }

                if (!AvailableOverloadClasses.Contains(FeederIec.OverloadClass))
                {
                    FeederIec.OverloadClass = CpdOverloadClass.Class10;
                }

                if (!AvailableOverloadProtections.Contains(FeederIec.OverloadProtection))
                {
                    // For hybrid this picks InMotorStarter; an empty list would give the enum's
                    // default value.
                    FeederIec.OverloadProtection = AvailableOverloadProtections.FirstOrDefault();
                }

                OnPropertyChanged(nameof(SelectedStartType));
                OnPropertyChanged(nameof(SelectedOverloadClass));
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // The null-conditional skips the refresh when the feeder is not hybrid and no ET200SP
            // view model exists.
            ET200SPSelectionViewModel?.Refresh();
        }

        protected override void Calculate()
        {
            // Results start empty, so an invalid load or validation errors lead to no result
            // rather than a selection.
            IReadOnlyList<object> results = Array.Empty<object>();
            if (m_LoadIecValidator.Validate(ElectricalLoad) is LoadStatus.Ok && !HasErrors)
            {
                results = SelectDevices();
            }

            // SelectDevices returns null for any other technology, hence the null-conditional.
            var result = results?.FirstOrDefault();
            
            if (result == null)
            {
                m_Statistics?.RecordClickedCalculateNoResult(FeederIec, ElectricalLoad, Infeed);
            }
            
            // CreateDevices runs even with a null result; that case takes its default branch and
            // deletes the feeder's devices.
            CreateDevices(result, results);

            CalculationAndResultsViewModel.ShowResults(results, result, Feeder, m_FilterLog);
            Refresh();
        }

        protected override IReadOnlyList<object> SelectDevices()
        {
            // The filter log is reset before every query, and each helper replaces it through its
            // out parameter.
            m_FilterLog = new DeviceFilterLog(default, CurrentCulture);

            switch (FeederIec.SwitchingTechnology)
            {
                case FeederSwitchingTechnology.ClassicControls:
                    return QueryClassicControlsDeviceSelector();

                case FeederSwitchingTechnology.Hybrid:
                    return QueryHybridStarterFilter();

                default:
                    return null;
            }
        }

        IReadOnlyList<IDeviceFilterResult> QueryHybridStarterFilter()
        {
            m_FilterLog = new DeviceFilterLog(default, CurrentCulture);
            // ET200SP selection errors yield an empty list, which Calculate treats the same as no
            // result.
            if (ET200SPSelectionViewModel.HasErrors)
            {
                return Array.Empty<IDeviceFilterResult>();
            }

            // The hybrid helper fills m_FilterLog through its out parameter, replacing the log
            // created above, and the debug text is taken from that log.
            IReadOnlyList<BaseET200SPStarterFilterResult> filterResult = m_HybridStarterHelper.SelectDevices(FeederIec, Infeed, out m_FilterLog);
            
            DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);

            return filterResult.ToList();
        }

        IReadOnlyList<IecDeviceSelectorResult> QueryClassicControlsDeviceSelector()
        {
            var result = m_ClassicControlsDeviceSelectionHelper.SelectDevices(FeederIec, ElectricalLoad, Infeed, out m_FilterLog);
            DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);
            return result;
        }

        protected override void CreateDevices(object result, IReadOnlyList<object> allResults)
        {
            try
            {
                m_PluginCommandFactory.CreateDelegateCommand((graph, param) =>
                {
                    switch (result)
                    {
                        case BaseET200SPStarterFilterResult hybridDeviceSelectorResult:
                            // A hybrid result uses the next free slot of the selected load group
                            // when the selection is a LoadGroupOption, and a null slot otherwise.
                            var et200SPSlot = ET200SPSelectionViewModel.SelectedLoadGroup is ET200SPSelectionViewModel.LoadGroupOption loadGroup
                                ? loadGroup.NextAvailableSlot
                                : null;
                            m_DeviceCreationHelper.CreateDevices(hybridDeviceSelectorResult, et200SPSlot, FeederIec, ElectricalLoad, Infeed, graph);
                            break;
                        case IecDeviceSelectorResult classicControlsDeviceSelectionResult:
                            m_DeviceCreationHelper.CreateDevices(classicControlsDeviceSelectionResult, FeederIec, ElectricalLoad, Infeed, graph);
                            break;
                        default:
                            m_DeviceCreationHelper.DeleteDevices(FeederIec, graph);
                            break;
                    }
                    // Save runs after every branch, including deletion, inside the same command.
                    Save(graph);
                }, "CpdDevicesCreated").Execute(null);

                // Filter warnings are updated only when device creation did not throw.
                ShowWarningsOnFilters();
            }
            catch (TranslatableException translatableException)
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine(m_TextProvider.GetText("DeviceCreationErrorGenericMessage"));
                var errorMessage = translatableException.GetTranslatedErrorMessage(m_TextProvider);
                message.AppendLine(errorMessage);
                
                m_Services.Platform.PopupService.ShowMessageBox(new MessageBoxDefinition()
                {
                    Icon = MessageBoxIcons.Error,
                    FooterButtons = MessageBoxFooterButtons.Ok,
                    Title = "DeviceCreationErrorTitle",
                    Message = message.ToString()
                });
            }
        }

        protected override void ShowWarningsOnFilters()
        {
            string controlCircuitFilterDifferences = FeederIec.GetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey);
            string mainCircuitFilterDifferences = FeederIec.GetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey);
            // A control-circuit difference takes precedence over a main-circuit one, and that
            // warning key carries the translated filter name after a "|" separator.
            if (!string.IsNullOrEmpty(controlCircuitFilterDifferences))
            {
                string formattedFilterName = m_TextProvider.GetText(controlCircuitFilterDifferences);
                ConnectionTypeReplacementMessage = $"ReplacementValueForFilterUsedWarning|{formattedFilterName}";
            }
            else if (!string.IsNullOrEmpty(mainCircuitFilterDifferences))
            {
                ConnectionTypeReplacementMessage = "PartiallyDifferentConnectionTypeUsedWarning";
            }
            else
            {
                // With neither property set, the warning is cleared.
                ConnectionTypeReplacementMessage = null;
            }
        }
    }
}
