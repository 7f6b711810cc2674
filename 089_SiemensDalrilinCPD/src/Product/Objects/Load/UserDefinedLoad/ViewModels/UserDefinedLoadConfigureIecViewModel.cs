/*
 * IEC variant of the user-defined load configuration, editing power, current, cable length,
 * cross-section, operating mode and concurrency group on an ElectricalLoadIecModel. Power and
 * current are coupled: setting one recomputes the other from the user-defined load, whether the
 * load is single-phase, and the infeed's minimum nominal voltage. The m_SetPower and m_SetCurrent
 * flags stop that recomputation from bouncing back. Changes to the kind of load or load type run
 * the save command with a graph callback that adds, resets or removes the load feeder's controls
 * group, depending on whether the kind supports IEC control devices. Save writes the user-defined
 * load back and runs the command only while the saving disabler is enabled.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.UserDefinedLoad.ViewModels
{
    public class UserDefinedLoadConfigureIecViewModel
        : UserDefinedLoadConfigureBaseViewModel<ElectricalLoadIecModel>
    {
        /// <summary>
        /// Backing field for CurrentPreviewString; it changes only through that property's setter,
        /// which notifies via SetAndNotify.
        /// </summary>
        private string m_CurrentPreviewString;

        public CableCharacteristicsOutsideIecViewModel CableCharacteristics { get; }

        private readonly ElectricalLoadIecModel m_ElectricalLoad;
        private readonly IInfeedIecHelper m_InfeedHelper;
        private readonly ILoadDataProviderIec m_LoadDataProvider;
        private readonly ICpdService m_CpdService;
        private readonly InfeedIecModel m_Infeed;

        public string ElectricalPowerTitle { get; }
        public static string CurrentTitle => "CurrentLineSide";

        /// <summary>
        /// Beyond the base rule (IEC and outside the cabinet), the selected kind must also support
        /// IEC control devices.
        /// </summary>
        public override bool ShowCableCharacteristics =>
            base.ShowCableCharacteristics
            && SelectedKindOfLoad.SupportsControlDevices(ElectricalStandard.Iec);

        [ShouldTriggerSave]
        [CustomValidation(typeof(UserDefinedLoadIecConfigureViewModelValidator), nameof(UserDefinedLoadIecConfigureViewModelValidator.ValidateRatedPower))]
        public double ElectricalPower
        {
            get => m_ElectricalLoad.Power.GetDouble(Unit.KiloWatt);
            set
            {
                // kW is converted to W through decimal so that, for example, 1.1 kW becomes
                // exactly 1100 W rather than the 1100.0000000000002 a double multiply gives.
                var newPower = (double)((decimal)value * 1000M);
                m_ElectricalLoad.Power = newPower.As(Unit.Watt);
                // m_SetCurrent is false only while the Current setter is pushing a derived power
                // in, so current is not recomputed back. m_SetPower is cleared around the Current
                // assignment so that setter does not derive power again.
                if (m_SetCurrent)
                {
                    m_SetPower = false;
                    Current = UserDefinedLoadCalculationHelper.CalculateDefaultElectricalCurrent(m_UserDefinedLoad,
                        LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad), m_Infeed.InfeedSettings.ElectricalNet.NominalVoltage.Minimum.GetDouble(Unit.Volt), newPower);
                    m_SetPower = true;
                }
                OnPropertyChanged(nameof(ElectricalPower));
                OnPropertyChanged(nameof(LoadTypeSymbol));
                OnPropertyChanged(nameof(IsPowerValueSelected));
            }
        }

        /// <summary>
        /// True once a nonzero power is set; while it is false, entering a current derives the
        /// power.
        /// </summary>
        public bool IsPowerValueSelected => !ElectricalPower.IsZero();

        [CustomValidation(typeof(UserDefinedLoadIecConfigureViewModelValidator), nameof(UserDefinedLoadIecConfigureViewModelValidator.ValidateRatedCurrent))]
        public string CurrentPreviewString
        {
            get => m_CurrentPreviewString;
            set => SetAndNotify(ref m_CurrentPreviewString, value);
        }

        [ShouldTriggerSave]
        public double Current
        {
            get => m_ElectricalLoad.Current.GetDouble(Unit.Ampere);
            set
            {
                m_ElectricalLoad.Current = value.As(Unit.Ampere);
                // Power is derived from current only when no power has been entered and this call
                // is not itself coming from the ElectricalPower setter.
                if (m_SetPower && !IsPowerValueSelected)
                {
                    var power = UserDefinedLoadCalculationHelper.CalculateDefaultElectricalPowerInWatts(m_UserDefinedLoad,
                        LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad),
                        m_Infeed.InfeedSettings.ElectricalNet.NominalVoltage.Minimum.GetDouble(Unit.Volt), value);
                    m_SetCurrent = false;
                    // The helper returns watts, so the value is divided by 1000 for the kW
                    // property. Because m_SetCurrent is false here, that setter will not recompute
                    // current.
                    ElectricalPower = (power / 1000).RoundUp(2);
                    m_SetCurrent = true;
                }

                OnPropertyChanged(nameof(Current));
                OnPropertyChanged(nameof(LoadTypeSymbol));
            }
        }

        [ShouldTriggerSave]
        public string Manufacturer
        {
            get => m_ElectricalLoad.Manufacturer;
            set
            {
                m_ElectricalLoad.Manufacturer = value;
                OnPropertyChanged(nameof(Manufacturer));
            }
        }

        [ShouldTriggerSave]
        public string ArticleNumber
        {
            get => m_ElectricalLoad.OrderNumber;
            set
            {
                m_ElectricalLoad.OrderNumber = value;
                OnPropertyChanged(nameof(ArticleNumber));
            }
        }

        [ShouldTriggerSave]
        public bool IntegrateInConcurrencyGroup
        {
            // Any group other than None counts as integrated. Setting true always assigns Default,
            // replacing whatever group was there.
            get => m_ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None;
            set
            {
                m_ElectricalLoad.ConcurrencyGroup = value ? ConcurrencyGroup.Default : ConcurrencyGroup.None;
                OnPropertyChanged(nameof(IntegrateInConcurrencyGroup));
            }
        }

        /// <summary>
        /// Both flags are set true by the constructor; each is cleared only briefly while the other
        /// property's setter writes its counterpart.
        /// </summary>
        private bool m_SetPower = false;
        private bool m_SetCurrent = false;

        public override SldConfigViewModel LoadTypeSymbol
        {
            get
            {
                // A new factory builds the symbol from the model's current state on every read,
                // which is why power, current, pole and kind changes notify LoadTypeSymbol.
                var factory = new LoadFactory(m_CpdService);
                return factory.GetLoadTypeSymbol(m_ElectricalLoad);
            }
        }

        public override IEnumerable<KindOfLoad> AvailableKindOfLoad { get; }

        /// <summary>
        /// Initializes a new instance on the load page's shared arguments; power and current derive each other from the start.
        /// </summary>
        public UserDefinedLoadConfigureIecViewModel(ElectricalLoadIecViewModelArgs args)
            : base(args?.ElectricalLoad, args?.LoadDevice, args?.Services, args?.SaveCommand, args?.CpdService?.DisclaimerService, args?.FeatureService)
        {
            m_ElectricalLoad = args?.ElectricalLoad;
            m_InfeedHelper = args?.InfeedHelper;
            m_LoadDataProvider = args?.LoadDataProvider;
            m_CpdService = args?.CpdService;
            m_Infeed = args?.Infeed;
            m_TextProvider = m_CpdService?.TextProvider;
            m_SetPower = true;
            m_SetCurrent = true;
            ElectricalPowerTitle = "ElectricalPowerLineSide_kW";
            // Kinds whose IEC translation ID is "Unknown" are left out, and the list is built once
            // here.
            AvailableKindOfLoad = System.Enum.GetValues<KindOfLoad>().Where(k => k.GetIecTranslationId() != "Unknown").ToList();
            MinimumCrossSectionSelections = IecConstants.MinimumCrossSectionOptions;
            // Save is passed in so the cable characteristics view model saves through this view
            // model and its disabler.
            CableCharacteristics = new CableCharacteristicsOutsideIecViewModel(args, Save);
        }

        public IEnumerable<KeyValuePair<string, KindOfLoad>> AvailableKindOfLoadsWithTranslation =>
            AvailableKindOfLoad
                .Select(k => KeyValuePair.Create(k.GetIecTranslationId(), k));

        public override string KindOfLoadHint
        {
            get
            {
                // A hint exists only for AC3 motors; every other kind yields null.
                if (SelectedKindOfLoad != KindOfLoad.AC3_Motors)
                {
                    return null;
                }

                // The hint is one pipe-separated string: the hint key, then the two translated
                // motor texts.
                return $"{"KindOfLoadHintText"}|{m_TextProvider.GetText("MotorDirectlySwitched")}|{m_TextProvider.GetText("MotorSoftStarted")}";
            }
        }

        public static int MinimumCableLength => IecConstants.MinimumCableLength;

        public static int MaximumCableLength => IecConstants.MaximumCableLength;

        [ShouldTriggerSave]
        [CustomValidation(typeof(UserDefinedLoadIecConfigureViewModelValidator),
            nameof(UserDefinedLoadIecConfigureViewModelValidator.ValidateCableLength))]
        public int SelectedCableLength
        {
            // This reads as 0 when the load has no complete cable length.
            get => LoadIecHelpers.GetCompleteCableLength(ElectricalLoad)?.GetInt(Unit.Meter) ?? 0;
            set
            {
                LoadIecHelpers.SetCompleteCableLength(ElectricalLoad, value.As(Unit.Meter));
                OnPropertyChanged(nameof(SelectedCableLength));
            }
        }

        public IEnumerable<double> MinimumCrossSectionSelections { get; }

        [ShouldTriggerSave]
        public double SelectedMinimumCrossSection
        {
            get => ElectricalLoad.MinimumCableCrossSectionOutside.GetDouble(Unit.SquareMilliMeter);
            set
            {
                ElectricalLoad.MinimumCableCrossSectionOutside = ValueWithUnit.Create(value, Unit.SquareMilliMeter);
                OnPropertyChanged(nameof(SelectedMinimumCrossSection));
            }
        }

        public IEnumerable<MotorOperatingMode> OperationModes
        {
            get
            {
                // Only continuous operation is offered.
                yield return MotorOperatingMode.Continuous;
            }
        }

        public MotorOperatingMode SelectedOperationMode
        {
            get => ElectricalLoad.OperatingMode;
            set
            {
                ElectricalLoad.OperatingMode = value;
                OnPropertyChanged(nameof(SelectedOperationMode));
            }
        }

        public bool ShowModeOfOperation => SelectedKindOfLoad == KindOfLoad.AC3_Motors;

        public override void Save()
        {
            // Validation runs and the user-defined load is assigned back before the disabler
            // check, so these run even when the save command itself is skipped.
            ValidateDevice();
            m_ElectricalLoad.UserDefinedLoad = m_UserDefinedLoad;
            if (m_SavingDisabler.IsEnabled)
            {
                SaveCommand?.ExecuteAsNewPluginCommand(m_ElectricalLoad);
            }
        }

        protected override void OnLoadLocationChanged(LoadLocation value)
        {
            // A location change replaces any entered cable length with the provider's default for
            // the new location.
            var length = m_LoadDataProvider.GetDefaultCableLength(value);
            LoadIecHelpers.SetCompleteCableLength(ElectricalLoad, length);
            OnPropertyChanged(nameof(SelectedCableLength));
        }

        protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType,
            CpdElectricalLoadType newLoadType)
        {
            // The load type is written with saving disabled, so the single save below carries both
            // the model change and the graph callback. That callback adds or resets the controls
            // group regardless of the kind of load.
            using (m_SavingDisabler.DisableScope())
            {
                ElectricalLoad.LoadType = newLoadType;
            }

            SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, (graph) =>
            {
                AddOrResetControlsGroup(graph);
                RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
            });
        }

        public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType,
            CpdElectricalLoadType newLoadType, IGraph? graph)
        {
            using (m_SavingDisabler.DisableScope())
            {
                // Poles fall back to the first supported for the new type before the provider
                // adjusts the load's properties.
                SelectedPoles = AvailablePoles.First();
                m_LoadDataProvider.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType);
                // The model's own power is reassigned so the setter's side effects run, which
                // recomputes current from the adjusted power.
                ElectricalPower = ElectricalLoad.Power.GetDouble(Unit.KiloWatt);
                if (SelectedKindOfLoad.SupportsControlDevices(ElectricalStandard.Iec))
                {
                    AddOrResetControlsGroup(graph);
                }
                else
                {
                    RemoveControlsGroup(graph);
                }
                Refresh();
            }

            // Unlike the other paths, this saves on the graph it was given instead of as a new
            // plugin command.
            SaveCommand.Execute(graph, ElectricalLoad);
        }

        protected override void OnKindOfLoadChanged(KindOfLoad oldKindOfLoad, KindOfLoad newKindOfLoad,
            IParamterizedCpdPluginCommand saveCommand)
        {
            OnPropertyChanged(nameof(ShowCableCharacteristics));
            OnPropertyChanged(nameof(AvailablePoles));
            // AvailablePoles is notified before resetting, so the first entry comes from the list
            // for the new kind.
            SelectedPoles = AvailablePoles.First();

            saveCommand?.ExecuteAsNewPluginCommand(ElectricalLoad, (graph) =>
            {
                // Controls are added only when moving from a kind without IEC control support to
                // one with it. They are removed whenever the new kind lacks support. Moving
                // between two supporting kinds leaves the group as it is.
                if (newKindOfLoad.SupportsControlDevices(ElectricalStandard.Iec) &&
                    !oldKindOfLoad.SupportsControlDevices(ElectricalStandard.Iec))
                {
                    AddOrResetControlsGroup(graph);
                }
                else if (!newKindOfLoad.SupportsControlDevices(ElectricalStandard.Iec))
                {
                    RemoveControlsGroup(graph);
                }
            });

            OnPropertyChanged(nameof(ShowModeOfOperation));
        }

        protected override void OnSelectedPolesChanged()
        {
            // A single-phase load is put on the infeed's least used phase; the base setter then
            // notifies SelectedPhase.
            if (LoadHelpers.IsSinglePhaseLoad(SelectedPoles))
            {
                ElectricalLoad.Phase = LoadHelpers.GetLeastUsedPhase(m_Infeed, ElectricalLoad);
            }
        }

        private void RemoveControlsGroup(IGraph? graph)
        {
            // Without an infeed helper, nothing is removed or added in either of these methods.
            m_InfeedHelper?.RemoveControlsGroupAndAccessoriesFromLoadFeeder(LoadFeederGroup, graph);
        }

        private void AddOrResetControlsGroup(IGraph? graph)
        {
            m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
        }

        protected override void OnShowHelpToggled(bool newValue)
        {
            // The help toggle is forwarded to the cable characteristics view model.
            CableCharacteristics.ShowHelp = newValue;
        }
    }
}
