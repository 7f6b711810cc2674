/*
 * Backs the configuration page of a UL direct-online load by exposing rated power, FLC/FLA
 * current, efficiency, service factor, concurrency group, cable length and minimum cross section
 * as bound properties that read and write the shared ElectricalLoadUlModel. Setting the rated
 * power starts a chain: it reseeds the power factor, the default FLA current and the efficiency,
 * and runs that chain inside a saving-disabled scope. FLA and efficiency are also kept as
 * free-text preview strings, which the static validator class parses in the current culture and
 * checks against ranges derived from power and voltage. Each error is a "key|value" string
 * attached to a numeric property, and the nested cable view model edits the same load and saves
 * through this view model's Save.
 */
using Siemens.Dalrilin.CPD.Common.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Ul;
using static Siemens.Dalrilin.CPD.Common.Ul.UlDefaultLoadProperties;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.ViewModels
{
    /// <summary>
    /// ViewModel for Direct-Online Loads of Class 3RA2
    /// </summary>
    /// <seealso cref="DirectOnlineLoadBaseConfigViewModel" />
    public class DirectOnlineLoadUlConfigViewModel
        : DirectOnlineLoadBaseConfigViewModel<ElectricalLoadUlModel>
    {
        /// <summary>
        /// Used to look up the FLA hint texts; it is null when no CPD service is passed in.
        /// </summary>
        private readonly ITextProvider m_TextProvider;
        private readonly ICpdService m_CpdService;
        /// <summary>
        /// Adjusts load properties when the load type is changed from outside this page.
        /// </summary>
        private readonly ILoadDataProviderUl m_LoadDataProvider;
        /// <summary>
        /// Raw FLA text as entered or formatted; ValidateFlaCurrentDisplayString parses this text,
        /// not the stored double.
        /// </summary>
        private string m_SelectedFlaCurrentDisplayString;
        /// <summary>
        /// Raw efficiency text in percent; ValidateEfficiencyFactorPreviewText parses this text.
        /// </summary>
        private string m_EfficiencyFactorPreviewText;
        /// <summary>
        /// Default FLA current for the current power and voltage, used by GetFlaDefaultHint to tell
        /// whether the FLA value still equals the default.
        /// </summary>
        private double m_FlaDefaultValueForPower;

        /// <summary>
        /// Gets the electrical net properties
        /// </summary>
        public IUlElectricalNetProperties NetProperties => ElectricalLoad.ElectricalNet;

        /// <summary>
        /// Gets the cable properties
        /// </summary>
        public IUlCableProperties CableProperties => ElectricalLoad.CableOutside;

        /// <summary>
        /// Gets or sets the ratedPower values in unit horsepower
        /// </summary>
        public IEnumerable<double> RatedPowers => new double[] { 0d }.Concat(UlConstants.GetPowersFromVoltage(NetProperties.NominalVoltage));

        /// <summary>
        /// Gets or sets the selected ratedPower.
        /// </summary>
        /// <seealso cref="ElectricalLoadUlModel.Power"/>
        [ShouldTriggerSave]
        [CustomValidation(typeof(DirectOnlineLoadUlConfigViewModelValidator), "ValidateRatedPower")]
        public double SelectedRatedPower
        {
            // Reads the stored power converted to horsepower, so the value can be compared with
            // the RatedPowers entries.
            get => LoadHelpers.GetPowerInHorsePower(ElectricalLoad);
            set
            {
                // A value not in the list is snapped to the first list entry at or above it, which
                // may be -1 when the value is above every entry.
                value = RatedPowers.Contains(value) ? value : GetNearestPowerValue(value);

                // A negative value, including the -1 from GetNearestPowerValue, is stored as 0 hp.
                ElectricalLoad.Power = value < 0d ? ValueWithUnit.Create(0, Unit.HorsePower) : ValueWithUnit.Create(value, Unit.HorsePower);

                // Zero power means no selection, so the branches below either restore the default
                // power factor or clear both power and efficiency factors.
                if (!value.IsZero())
                {
                    ElectricalLoad.PowerFactor = UlConstants.DefaultPowerFactor;
                }
                else
                {
                    ElectricalLoad.PowerFactor = 0d;
                    ElectricalLoad.EfficiencyFactor = 0d;
                }

                // The nested setters below carry ShouldTriggerSave, and they run inside this
                // scope; the save trigger comes from the final OnPropertyChanged outside it.
                using (SavingDisabler.DisableScope())
                {
                    OnPropertyChanged(nameof(MechanicalPowerInKiloWatt));

                    // Reseeds FLA current and efficiency from tables keyed on the new power and
                    // the net voltage, which overwrites any values the user typed.
                    SelectFlaCurrentFromPower();

                    OnPropertyChanged(nameof(IsPowerValueSelected));
                    // Raising this notification makes the UI re-read SelectedFlcCurrent, and that
                    // getter also writes the new FLC into the model.
                    OnPropertyChanged(nameof(SelectedFlcCurrent));
                    OnPropertyChanged(nameof(SelectedEfficiencyFactor));
                }

                // The symbol is derived from the updated load, so it has to follow the power and
                // FLA changes.
                SetLoadTypeSymbol();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns <see langword="true"/> if a positive power value is selected.
        /// </summary>
        public bool IsPowerValueSelected => !SelectedRatedPower.IsZero();

        /// <summary>
        /// Gets or sets the mechanical power in kiloWatt of the selected horsepower value
        /// </summary>
        public double MechanicalPowerInKiloWatt => UlConstants.ConvertHorsePowerTokW(RatedPowers.Contains(SelectedRatedPower) ? SelectedRatedPower : GetNearestPowerValue(SelectedRatedPower));


        /// <summary>
        /// Gets the rated current calculated from rated power and voltage.
        /// </summary>
        public double SelectedFlcCurrent
        {
            get
            {
                // Each read recomputes the FLC from power and voltage and stores it in
                // ElectricalLoad.CurrentFlc, so reading this property also changes the model.
                double flcCurrent = UlConstants.GetFlcCurrentFromPowerAndVoltage(SelectedRatedPower, NetProperties.NominalVoltage);
                ElectricalLoad.CurrentFlc = ValueWithUnit.Create(flcCurrent, Unit.Ampere);
                return flcCurrent;
            }
        }

        #region PreviewText

        /// <summary>
        /// Gets or sets the selected FLA current.
        /// </summary>
        /// <seealso cref="ElectricalLoadUlModel.CurrentFla"/>
        [ShouldTriggerSave]
        public double SelectedFlaCurrent
        {
            get => ElectricalLoad.CurrentFla.GetDouble(Unit.Ampere);
            set
            {
                // The typed value is stored in amperes, and the preview text is rewritten in the
                // current culture so it matches the stored number.
                ElectricalLoad.CurrentFla = value.As(Unit.Ampere);
                FlaCurrentPreviewText = value.ToString(CurrentCulture);
                SetLoadTypeSymbol();
                OnPropertyChanged();
                // IsEfficiencyValid is re-raised so bindings that depend on it refresh after an
                // FLA change.
                OnPropertyChanged(nameof(IsEfficiencyValid));
            }
        }

        /// <summary>
        /// Gets or sets the selected display string of FLA current in the UI.
        /// </summary>
        [CustomValidation(typeof(DirectOnlineLoadUlConfigViewModelValidator), "ValidateFlaCurrentDisplayString")]
        public string FlaCurrentPreviewText
        {
            get => m_SelectedFlaCurrentDisplayString;
            set
            {
                // A null is ignored and the last text is kept, so validation never parses null.
                if (value is null)
                {
                    return;
                }

                m_SelectedFlaCurrentDisplayString = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets a hint text for the automatically derived 3RA2 FLA current.
        /// </summary>
        public string FlaDefaultHint => GetFlaDefaultHint();
        #endregion

        /// <summary>
        /// Gets or sets the service factor options are 1d and 1.15d
        /// </summary>
        public static IEnumerable<double> ServiceFactors => UlConstants.ServiceFactorOptions;

        /// <summary>
        /// Gets or sets the selected service factor.
        /// </summary>
        [ShouldTriggerSave]
        public double SelectedServiceFactor
        {
            // ServiceFactors offers the allowed values, but this setter stores any double it
            // receives.
            get => ElectricalLoad.ServiceFactor;
            set
            {
                ElectricalLoad.ServiceFactor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the efficiency factor display string.
        /// </summary>
        [CustomValidation(typeof(DirectOnlineLoadUlConfigViewModelValidator), "ValidateEfficiencyFactorPreviewText")]
        public string EfficiencyFactorPreviewText
        {
            get => m_EfficiencyFactorPreviewText;
            set
            {
                // A null is ignored, so the validator always has text to parse.
                if (value is null)
                {
                    return;
                }

                m_EfficiencyFactorPreviewText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected percentage of efficiency factor.
        /// </summary>
        [ShouldTriggerSave]
        public double SelectedEfficiencyFactor
        {
            // The model keeps a fraction and this property shows a percentage with one decimal;
            // for example 0.8746 reads as 87.5.
            get => Math.Round(ElectricalLoad.EfficiencyFactor * 100d, 1, MidpointRounding.AwayFromZero);
            set
            {
                // The percentage is scaled back to a fraction and passed through RoundDown(3); for
                // example 87.46 becomes 0.8746 before rounding.
                var efficiency = (value * 0.01).RoundDown(3);
                ElectricalLoad.EfficiencyFactor = efficiency;
                // The preview keeps the percentage as given, not the rounded fraction.
                EfficiencyFactorPreviewText = value.ToString(CurrentCulture);
                // The power factor is recomputed from power, voltage, the current FLA and the new
                // efficiency, so editing efficiency changes the power factor.
                ElectricalLoad.PowerFactor = UlConstants.CalculatePowerFactorFromEfficiency(SelectedRatedPower, NetProperties.NominalVoltage, SelectedFlaCurrent, efficiency);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether if the value of the efficiency factor is valid.
        /// </summary>
        public bool IsEfficiencyValid => SelectedEfficiencyFactor < 100d;

        /// <summary>
        /// Gets or sets if this load should be add in a concurrency group.
        /// </summary>
        [ShouldTriggerSave]
        public bool IntegrateInConcurrencyGroup
        {
            // Any group other than None reads as true.
            get => ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None;
            set
            {
                // Setting true always selects ConcurrencyGroup.Default, so a different non-None
                // group is replaced when the value is set.
                ElectricalLoad.ConcurrencyGroup = value ? ConcurrencyGroup.Default : ConcurrencyGroup.None;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Gets the minimum length of the cable in unit meter
        /// </summary>
        public static int MinimumCableLength { get => UlConstants.MinimumCableLength; }

        /// <summary>
        /// Gets the maximum length of the cable in unit meter
        /// </summary>
        public static int MaximumCableLength { get => UlConstants.MaximumCableLength; }

        /// <summary>
        /// Gets the selected minimum cross section.
        /// </summary>
        [ShouldTriggerSave]
        public UlCrossSection SelectedMinimumCrossSection
        {
            // Stores the minimum cross section for the cable outside the cabinet, which the
            // MinimumCrossSectionSelections list offers.
            get => ElectricalLoad.MinimumCableCrossSectionOutside;
            set
            {
                ElectricalLoad.MinimumCableCrossSectionOutside = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the available <see cref="MinimumCrossSectionSelections"/>.
        /// </summary>
        public IEnumerable<UlCrossSection> MinimumCrossSectionSelections { get; } = UlConstants.MinimumCrossSectionOptions;

        /// <summary>
        /// Gets the selected cable length in unit meter
        /// </summary>
        [ShouldTriggerSave]
        [CustomValidation(typeof(DirectOnlineLoadUlConfigViewModelValidator), "ValidateCableLength")]
        public int SelectedCableLength
        {
            // Reads the total cable length through LoadUlHelpers in whole meters, with 0 when the
            // helper returns null.
            get => LoadUlHelpers.GetCompleteCableLength(ElectricalLoad)?.GetInt(Unit.Meter) ?? 0;
            set
            {
                // Writing goes through LoadUlHelpers as well, so the helper decides how the
                // complete length is spread over the load's cable parts.
                LoadUlHelpers.SetCompleteCableLength(ElectricalLoad, value.As(Unit.Meter));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the ViewModel for cable characteristics 
        /// </summary>
        public CableCharacteristicsOutsideUlViewModel CableCharacteristics { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectOnlineLoadUlConfigViewModel"/> class.
        /// </summary>
        /// <param name="electricalLoad">The electrical load.</param>
        /// <param name="loadDevice">The load device.</param>
        /// <param name="services">The services.</param>
        /// <param name="cpdService">The CPD Service.</param>
        /// <param name="saveCommand">The save command.</param>
        /// <param name="loadDataProvider">The load data provider.</param>
        /// <param name="disclaimerService">The disclaimer service.</param>
        /// <param name="featureService">The feature service.</param>
        public DirectOnlineLoadUlConfigViewModel(ElectricalLoadUlModel electricalLoad, IReadOnlyDevice loadDevice, ICpdServiceContainer services, ICpdService cpdService, IParamterizedCpdPluginCommand saveCommand, ILoadDataProviderUl loadDataProvider, IDisclaimerService disclaimerService, ICpdFeatureService featureService) 
            : base(electricalLoad, loadDevice, services, saveCommand, disclaimerService, featureService)
        {
            m_CpdService = cpdService;
            // When cpdService is null this stays null too.
            m_TextProvider = m_CpdService?.TextProvider;
            m_LoadDataProvider = loadDataProvider;

            // The child view model works on the same load instance and gets this class's Save as
            // its save action, so edits on the cable panel are saved through this view model;
            // loadDevice keys its session expand state.
            CableCharacteristics = new CableCharacteristicsOutsideUlViewModel(
                    ElectricalLoad,
                    Save,
                    loadDevice,
                    services);
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            base.Initialize();
            // The preview strings are seeded from the model so the validators have text to parse
            // before the user types anything.
            FlaCurrentPreviewText = SelectedFlaCurrent.ToString(CurrentCulture);
            // The default FLA is remembered without changing the model, so a stored custom FLA
            // keeps no default hint.
            m_FlaDefaultValueForPower = UlConstants.GetDefaultFlaCurrentFromPowerAndVoltage(SelectedRatedPower, NetProperties.NominalVoltage);
            EfficiencyFactorPreviewText = SelectedEfficiencyFactor.ToString(CurrentCulture);
            SetLoadTypeSymbol();
            // Validation runs last, after both preview texts exist.
            Validate();
        }

        /// <inheritdoc />
        protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
        {
            // The new type is set on the model before the save command runs, so the command works
            // on the changed load.
            ElectricalLoad.LoadType = newLoadType;
            // The save runs as a new plugin command, and its callback raises the load-type change
            // with the resulting graph.
            SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, (graph) => RaiseLoadTypeChanged(oldLoadType, newLoadType, graph));
        }

        /// <inheritdoc />
        public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
        {
            using (SavingDisabler.DisableScope())
            {
                // Property adjustment and re-snapping run inside the disabling scope, so the one
                // explicit save below stores the combined result.
                m_LoadDataProvider.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType);

                // Re-snapping applies the setter's full chain: power factor, default FLA,
                // efficiency and symbol are all recomputed.
                SelectedRatedPower = GetNearestPowerValue(SelectedRatedPower);
            }

            // Saves against the graph that came with the external change.
            SaveCommand.Execute(graph, ElectricalLoad);
        }

        /// <inheritdoc />
        protected override void OnShowHelpToggled(bool newValue)
        {
            // Passes the help toggle down to the nested cable view model.
            CableCharacteristics.ShowHelp = newValue;
        }

        /// <summary>
        /// Returns the first RatedPowers entry at or above ratedPower, in list order; for example
        /// with entries 0, 1, 2 an input of 1.5 gives 2 and an input of -3 gives 0.
        /// </summary>
        private double GetNearestPowerValue(double ratedPower)
        {
            foreach (double powerValue in RatedPowers)
            {
                if ((ratedPower - powerValue) <= 0d)
                {
                    return powerValue;
                }
            }

            // No entry is at or above the input, which happens only when the input exceeds every
            // listed power.
            return -1d;
        }

        private void SelectFlaCurrentFromPower()
        {
            // Going through the property setters also refreshes both preview texts; the default
            // efficiency is a fraction and is scaled to percent here.
            SelectedFlaCurrent = UlConstants.GetDefaultFlaCurrentFromPowerAndVoltage(SelectedRatedPower, NetProperties.NominalVoltage);
            // The efficiency setter reads SelectedFlaCurrent, so the FLA has to be set first for
            // the power factor to use the new default.
            SelectedEfficiencyFactor = UlConstants.GetDefaultEfficiency(SelectedRatedPower, NetProperties.NominalVoltage) * 100;
            // Taken after the FLA setter, so the hint comparison uses exactly the stored value.
            m_FlaDefaultValueForPower = SelectedFlaCurrent;
        }

        private string GetFlaDefaultHint()
        {
            // A hint is given only while the FLA still equals the remembered default; once the
            // user edits it, null is returned.
            if (m_FlaDefaultValueForPower.IsEqual(SelectedFlaCurrent))
            {
                // Looks up the tabulated load property for the power and the net voltage; no entry
                // means no hint.
                UlLoadProperty loadProperty = UlDefaultLoadProperties.GetLoadProperty(SelectedRatedPower, CableDataUl.GetVoltage(NetProperties.NominalVoltage));
                if (loadProperty != null)
                {
                    // The DerivedFromSimotics flag picks one of two text keys, both given the FLA
                    // formatted in the current culture.
                    if (loadProperty.DerivedFromSimotics)
                    {
                        return m_TextProvider.GetText("FlaDefaultValueHint", SelectedFlaCurrent.ToString(CurrentCulture));
                    }
                    else
                    {
                        return m_TextProvider.GetText("FlaDefaultValueHintNoSiemensMotor", SelectedFlaCurrent.ToString(CurrentCulture));
                    }
                }
            }

            return null;
        }

        private void SetLoadTypeSymbol()
        {
            // A new LoadFactory is built on each call, and the symbol depends on the load's
            // current power and FLA.
            LoadTypeSymbol = new LoadFactory(m_CpdService).GetLoadTypeSymbol(ElectricalLoad);
        }
    }

    /// <summary>
    /// Holds all ValidationMethods for the <see cref="DirectOnlineLoadUlConfigViewModel"/>
    /// </summary>
    public static class DirectOnlineLoadUlConfigViewModelValidator
    {
        /// <summary>
        /// Validates if the <see cref="DirectOnlineLoadUlConfigViewModel.SelectedFlaCurrent"/> lies in the defined cone of the selected Power
        /// </summary>
        public static ValidationResult ValidateFlaCurrentDisplayString(object obj, ValidationContext context)
        {
            // The target object is not used; the check works on the view model instance from the
            // context.
            ArgumentValidator.AssertNotNull(() => context);
            var instance = context.ObjectInstance as DirectOnlineLoadUlConfigViewModel;
            double currentValueToValidate = 0d;
            // The switch ignores the text itself and checks guards in order: disposed instances
            // pass, unparsable text gets a generic request, and parsed values are range-checked.
            var result = instance.FlaCurrentPreviewText switch
            {
                _ when instance.IsDisposed => null,
                _ when !double.TryParse(instance.FlaCurrentPreviewText, NumberStyles.Float, instance.CurrentCulture, out currentValueToValidate) => "SelectEnterValidValueRequest",
                _ => GetFlaCurrentError(instance, currentValueToValidate, instance.CurrentCulture),
            };

            if (result != null)
            {
                // The error is attached to SelectedFlaCurrent, not to the preview text property.
                return new ValidationResult(result, new[] { nameof(instance.SelectedFlaCurrent) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates the <see cref="DirectOnlineLoadUlConfigViewModel.SelectedRatedPower"/>
        /// </summary>
        public static ValidationResult ValidateRatedPower(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var instance = context.ObjectInstance as DirectOnlineLoadUlConfigViewModel;
            // Zero is in RatedPowers only to mean no selection, so it is rejected here along with
            // any unlisted value.
            if (instance.SelectedRatedPower <= 0d || !instance.RatedPowers.Contains(instance.SelectedRatedPower))
            {
                return new ValidationResult("SelectValueRequest", new[] { nameof(instance.SelectedRatedPower) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates if the user input for efficiency is a valid number and lies in the specified range.
        /// </summary>
        public static ValidationResult ValidateEfficiencyFactorPreviewText(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var instance = (DirectOnlineLoadUlConfigViewModel)context.ObjectInstance;
            double eF = 0d;
            // Order matters here: when the FLA current is out of range no efficiency error is
            // reported, so the FLA error is the only one shown.
            var result = instance.EfficiencyFactorPreviewText switch
            {
                _ when instance.IsDisposed => null,
                _ when GetFlaCurrentError(instance, instance.SelectedFlaCurrent, instance.CurrentCulture) != null => null,
                _ when !double.TryParse(instance.EfficiencyFactorPreviewText, NumberStyles.Float, instance.CurrentCulture, out eF) => "SelectEnterValidValueRequest",
                _ => Math.Round(UlConstants.CalculateMinimumEfficiencyFactor(instance.SelectedRatedPower, instance.NetProperties.NominalVoltage, instance.SelectedFlaCurrent) * 100, 3) switch
                {
                    var efficiency when eF < efficiency => "SelectEnterHigherValueRequest|" + efficiency.ToString(instance.CurrentCulture),
                    _ when eF > 99.9 => "SelectEnterLowerValueRequest|" + 99.9.ToString(instance.CurrentCulture),
                    _ => null
                }
            };

            if (result != null)
            {
                // The error is attached to SelectedEfficiencyFactor.
                return new ValidationResult(result, new[] { nameof(instance.SelectedEfficiencyFactor) });
            }

            return ValidationResult.Success;
        }


        /// <summary>
        /// Validates the <see cref="DirectOnlineLoadUlConfigViewModel.SelectedCableLength"/>
        /// </summary>
        public static ValidationResult ValidateCableLength(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var instance = (DirectOnlineLoadUlConfigViewModel)context.ObjectInstance;

            bool isValid = false;
            string errorMessage = null;

            // Both bounds are inclusive, so a length equal to the minimum or the maximum is valid.
            if (instance.SelectedCableLength < UlConstants.MinimumCableLength)
            {
                // The message is the request key, a pipe and the bound, the same "key|value" form
                // used by the other validators.
                errorMessage = $"{"SelectEnterHigherValueRequest"}|{UlConstants.MinimumCableLength}";
            }
            else if (instance.SelectedCableLength > UlConstants.MaximumCableLength)
            {
                errorMessage = $"{"SelectEnterLowerValueRequest"}|{UlConstants.MaximumCableLength}";
            }
            else
            {
                isValid = true;
            }

            if (!isValid)
            {
                return new ValidationResult(errorMessage, new[] { nameof(instance.SelectedCableLength) });
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// Returns null when the value lies within the inclusive range [minFla, maxFla] for the
        /// selected power and voltage; otherwise it returns a "key|bound" message naming the
        /// violated bound.
        /// </summary>
        private static string GetFlaCurrentError(DirectOnlineLoadUlConfigViewModel instance, double currentValueToValidate, IFormatProvider formatProvider)
        {
            string result;

            UlMainCircuitVoltage voltage = instance.NetProperties.NominalVoltage;
            double ratedPower = instance.SelectedRatedPower;
            double minFla = UlConstants.GetMinFlaCurrentFromPowerAndVoltage(ratedPower, voltage);
            double maxFla = UlConstants.GetMaxFlaCurrentFromPowerAndVoltage(ratedPower, voltage);

            if (currentValueToValidate < minFla)
            {
                result = "SelectEnterHigherValueRequest|" + minFla.ToString(formatProvider);
            }
            else if (currentValueToValidate > maxFla)
            {
                result = "SelectEnterLowerValueRequest|" + maxFla.ToString(formatProvider);
            }
            else
            {
                result = null;
            }

            return result;
        }
    }
}
