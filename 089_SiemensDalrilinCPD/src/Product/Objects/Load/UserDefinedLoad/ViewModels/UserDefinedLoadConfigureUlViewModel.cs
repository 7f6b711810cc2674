/*
 * Presents a user-defined load for UL configuration and keeps its power and current in step, plus
 * two static validator classes that back the CustomValidation attributes. Setting power recomputes
 * current from the infeed's nominal voltage, phase count and user-defined load data. Setting
 * current recomputes power only while power is still zero. The m_SetPower and m_SetCurrent flags
 * stop each setter from writing back into the other during such an update, and m_SavingDisabler
 * scopes keep derived writes and load-type changes from issuing separate saves. Load-type changes
 * end in one save command whose graph callback adjusts the controls group. The validators reject
 * unparsable or out-of-range currents and powers that are not above zero or exceed 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.UserDefinedLoad.ViewModels
{
    public class UserDefinedLoadConfigureUlViewModel : UserDefinedLoadConfigureBaseViewModel<ElectricalLoadUlModel>
    {
        /// <summary>
        /// Supplies the nominal voltage used in both power/current conversions and the phase usage
        /// for single-phase assignment.
        /// </summary>
        private readonly InfeedUlModel m_Infeed;
        private readonly IInfeedUlHelper m_InfeedHelper;
        private readonly ILoadDataProviderUl m_LoadDataProvider;
        private readonly ICpdService m_CpdService;
        /// <summary>
        /// Both flags are true except inside the opposite setter; clearing one stops the setter
        /// that is currently running from being re-entered through the other property.
        /// </summary>
        private bool m_SetPower;
        private bool m_SetCurrent;
        /// <summary>
        /// Holds the current as typed text; ValidateRatedCurrent parses this string with the view
        /// model's culture before checking the allowed range.
        /// </summary>
        private string m_CurrentPreviewString;

        /// <summary>
        /// Returns a translation id, not display text; OnKindOfLoadChanged raises change
        /// notifications so bound captions switch when the kind of load changes.
        /// </summary>
        public string ElectricalPowerTitle => SelectedKindOfLoad == KindOfLoad.AC3_VFD
            ? "ElectricalPowerOfVFD_kW"
            : "ElectricalPowerLineSide_kW";

        public string ElectricalPowerTitleHorsePower => SelectedKindOfLoad == KindOfLoad.AC3_VFD
            ? "ElectricalPowerOfVFD_Hp"
            : "ElectricalPowerLineSide_Hp";

        public string CurrentTitle => SelectedKindOfLoad == KindOfLoad.AC3_VFD
            ? "InputCurrentVFD_A"
            : "CurrentLineSide";

        public override bool ShowCurrentVfdHint => SelectedKindOfLoad == KindOfLoad.AC3_VFD;

        /// <summary>
        /// Builds a new factory on every read, so the symbol follows the latest ElectricalLoad
        /// state; the power and current setters notify it for that reason.
        /// </summary>
        public override SldConfigViewModel LoadTypeSymbol => new LoadFactory(m_CpdService).GetLoadTypeSymbol(ElectricalLoad);

        /// <summary>Gets or sets the rated power in kilo watts.</summary>
        [ShouldTriggerSave]
        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(UserDefinedLoadUlConfigureViewModelValidator), "ValidateRatedPower")]
        public double ElectricalPower
        {
            get => LoadUlHelpers.GetPowerInKiloWatts(ElectricalLoad);
            set
            {
                ElectricalLoad.Power = value.As(Unit.KiloWatt);
                // Skipped when the Current setter is the caller, so a power derived from current
                // does not recompute the current and overwrite what the user typed.
                if(m_SetCurrent)
                {
                    // The derived Current write runs with saving disabled, so it sends no save
                    // command of its own.
                    using(m_SavingDisabler.DisableScope())
                    {
                        // Keeps the nested Current setter from deriving power again from the
                        // current computed here.
                        m_SetPower = false;
                        // Current is computed from the user-defined load, single- or three-phase,
                        // the infeed's nominal voltage and the power in watts.
                        Current = UserDefinedLoadCalculationHelper.CalculateDefaultElectricalCurrent(m_UserDefinedLoad,
                                                                                                     LoadHelpers.IsSinglePhaseLoad(ElectricalLoad),
                                                                                                     CableDataUl.GetVoltage(m_Infeed.InfeedSettings.ElectricalNet.NominalVoltage),
                                                                                                     LoadUlHelpers.GetPowerInWatts(ElectricalLoad));
                        m_SetPower = true;
                    }
                }

                OnPropertyChanged(nameof(ElectricalPower));
                OnPropertyChanged(nameof(ElectricalPowerInHorsePower));
                OnPropertyChanged(nameof(LoadTypeSymbol));
                OnPropertyChanged(nameof(IsPowerValueSelected));
            }
        }

        /// <summary>
        /// Any non-zero power counts as entered; while it is zero, typing a current fills in the
        /// power.
        /// </summary>
        public bool IsPowerValueSelected => !ElectricalPower.IsZero();

        /// <summary>
        /// Rounded to two decimals for display only; the stored power keeps full precision.
        /// </summary>
        public double ElectricalPowerInHorsePower => Math.Round(LoadHelpers.GetPowerInHorsePower(ElectricalLoad), 2);

        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(UserDefinedLoadUlConfigureViewModelValidator), "ValidateRatedCurrent")]
        public string CurrentPreviewString
        {
            get => m_CurrentPreviewString;
            set => SetAndNotify(ref m_CurrentPreviewString, value);
        }

        [ShouldTriggerSave]
        public double Current
        {
            get => ElectricalLoad.CurrentFla.GetDouble(Unit.Ampere);
            set
            {
                ElectricalLoad.CurrentFla = value.As(Unit.Ampere);
                // Entering a current always clears FLC, so only FLA carries the entered value.
                ElectricalLoad.CurrentFlc = 0.As(Unit.Ampere);
                // Power is derived only when none has been entered and no power-driven update is
                // running. Example: power 0, user enters a current, helper returns 3456 W, 3456 /
                // 1000 = 3.456, rounded up to 3.46 kW.
                if(m_SetPower && !IsPowerValueSelected)
                {
                    using(m_SavingDisabler.DisableScope())
                    {
                        var rPowerW = UserDefinedLoadCalculationHelper.CalculateDefaultElectricalPowerInWatts(m_UserDefinedLoad,
                                                                                                              LoadHelpers.IsSinglePhaseLoad(ElectricalLoad),
                                                                                                              CableDataUl.GetVoltage(m_Infeed.InfeedSettings.ElectricalNet.NominalVoltage),
                                                                                                              value);
                        // Cleared so the ElectricalPower setter does not derive current again from
                        // the rounded power.
                        m_SetCurrent = false;
                        ElectricalPower = MathExtensions.RoundUp(rPowerW / 1000, 2);
                        m_SetCurrent = true;
                    }
                }

                OnPropertyChanged(nameof(Current));
                OnPropertyChanged(nameof(LoadTypeSymbol));
            }
        }

        /// <summary>Gets or sets the manufacturer.</summary>
        [ShouldTriggerSave]
        public string Manufacturer
        {
            get => ElectricalLoad.Manufacturer;
            set
            {
                ElectricalLoad.Manufacturer = value;
                OnPropertyChanged(nameof(Manufacturer));
            }
        }

        /// <summary>Gets or sets the order number.</summary>
        [ShouldTriggerSave]
        public string ArticleNumber
        {
            get => ElectricalLoad.OrderNumber;
            set
            {
                ElectricalLoad.OrderNumber = value;
                OnPropertyChanged(nameof(ArticleNumber));
            }
        }

        /// <summary>Gets or sets the integration into concurrency group.</summary>
        [ShouldTriggerSave]
        public bool IntegrateInConcurrencyGroup
        {
            // Any group other than None counts as integrated, and switching on always selects
            // Default.
            get => ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None;
            set
            {
                ElectricalLoad.ConcurrencyGroup = value
                    ? ConcurrencyGroup.Default
                    : ConcurrencyGroup.None;
                OnPropertyChanged(nameof(IntegrateInConcurrencyGroup));
            }
        }

        /// <inheritdoc cref="ILoadPropertiesGenericUl{TElectricalLoadType}.AvailableKindOfLoad" />
        public override IEnumerable<KindOfLoad> AvailableKindOfLoad { get; }

        /// <summary>
        /// Initializes a new instance on the load page's services; power and current derive each other from the start.
        /// </summary>
        public UserDefinedLoadConfigureUlViewModel(ICpdServiceContainer services, InfeedUlModel infeed, ElectricalLoadUlModel electricalLoad, IParamterizedCpdPluginCommand saveCommand,
            IReadOnlyDevice loadDevice, IInfeedUlHelper infeedHelper, ILoadDataProviderUl loadDataProvider, ICpdService cpdService)
            : base(electricalLoad, loadDevice, services, saveCommand, cpdService?.DisclaimerService, cpdService?.FeatureService)
        {
            m_Infeed = infeed;
            m_InfeedHelper = infeedHelper;
            m_LoadDataProvider = loadDataProvider;
            m_CpdService = cpdService;
            // Stays null when no service is passed, as do the disclaimer and feature services
            // handed to the base.
            m_TextProvider = cpdService?.TextProvider;
            m_SetPower = true;
            m_SetCurrent = true;
            // Kinds whose UL translation id is "Unknown" are left out; ToList fixes the list once
            // at construction.
            AvailableKindOfLoad = Enum.GetValues<KindOfLoad>().Where(k => k.GetUlTranslationId() != "Unknown").ToList();
        }

        /// <inheritdoc cref="ILoadPropertiesGenericUl{TElectricalLoadType}.AvailableKindOfLoadsWithTranslation" />
        public IEnumerable<KeyValuePair<string, KindOfLoad>> AvailableKindOfLoadsWithTranslation
        {
            // Pairs each available kind with its translation id as the key; the sequence is
            // rebuilt on every read.
            get { return AvailableKindOfLoad.Select(k => new KeyValuePair<string, KindOfLoad>(k.GetUlTranslationId(), k)); }
        }

        /// <inheritdoc cref="ILoadPropertiesGenericUl{TElectricalLoadType}.ShowModeOfOperation" />
        public bool ShowModeOfOperation
        {
            // The mode of operation is always hidden for UL loads.
            get { return false; }
        }

        public override void Save()
        {
            ValidateDevice();
            // The model takes the user-defined load data even when saving is disabled, so a later
            // save carries it.
            ElectricalLoad.UserDefinedLoad = m_UserDefinedLoad;
            // Inside a DisableScope the model changes but no plugin command is issued.
            if(m_SavingDisabler.IsEnabled)
            {
                SaveCommand?.ExecuteAsNewPluginCommand(ElectricalLoad);
            }
        }

        protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
        {
            // The type change and power conversion run with saving disabled, so the single command
            // below records both at once.
            using(m_SavingDisabler.DisableScope())
            {
                ElectricalLoad.LoadType = newLoadType;
                // After the new type is set, the power is re-expressed in horsepower units using
                // that type.
                ElectricalLoad.Power = LoadHelpers.GetPowerInHorsePower(ElectricalLoad).As(Unit.HorsePower);
            }

            // The callback first adds or resets the controls group and then raises the type
            // change, both on the same graph inside one command.
            SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, graph =>
            {
                AddControlsGroup(graph);
                RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
            });
        }

        /// <inheritdoc />
        public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
        {
            // Changes made for an external type change are not saved one by one; the final Execute
            // stores them on the graph that was passed in.
            using(m_SavingDisabler.DisableScope())
            {
                // Poles reset to the first available entry; First throws if AvailablePoles is
                // empty.
                SelectedPoles = AvailablePoles.First();
                m_LoadDataProvider.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType);
                // Goes through the ElectricalPower setter, so current is recomputed from the
                // rounded power.
                ElectricalPower = Math.Round(LoadUlHelpers.GetPowerInKiloWatts(ElectricalLoad), 2);
                RemoveControlsGroup(graph);
                Refresh();
            }

            SaveCommand.Execute(graph, ElectricalLoad);
        }

        protected override void OnKindOfLoadChanged(KindOfLoad oldKindOfLoad, KindOfLoad newKindOfLoad, IParamterizedCpdPluginCommand saveCommand)
        {
            // The four properties depend only on SelectedKindOfLoad, so they must be re-announced
            // on every change.
            OnPropertyChanged(nameof(ElectricalPowerTitle));
            OnPropertyChanged(nameof(ElectricalPowerTitleHorsePower));
            OnPropertyChanged(nameof(CurrentTitle));
            OnPropertyChanged(nameof(ShowCurrentVfdHint));

            // Uses the command passed in, not SaveCommand; nothing is saved when it is null.
            saveCommand?.ExecuteAsNewPluginCommand(ElectricalLoad);
        }

        protected override void OnSelectedPolesChanged()
        {
            // Single-phase loads are moved to the infeed phase that LoadHelpers reports as least
            // used; multi-phase loads keep their phase.
            if(LoadHelpers.IsSinglePhaseLoad(SelectedPoles))
            {
                ElectricalLoad.Phase = LoadHelpers.GetLeastUsedPhase(m_Infeed, ElectricalLoad);
            }
        }

        private void RemoveControlsGroup(IGraph graph)
        {
            // Without a helper, removal and addition of the controls group are silently skipped.
            m_InfeedHelper?.RemoveControlsGroupAndAccessoriesFromLoadFeeder(LoadFeederGroup, graph);
        }

        private void AddControlsGroup(IGraph graph)
        {
            m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
        }
    }

    /// <summary>
    /// Validators for the IEC view model; each casts ObjectInstance to
    /// UserDefinedLoadConfigureIecViewModel, so using them on another type throws.
    /// </summary>
    public static class UserDefinedLoadIecConfigureViewModelValidator
    {
        /// <summary>
        /// Validate if user defined load current is in allowed range.
        /// </summary>
        /// <param name="obj">are the properties of the UserDefinedLoadConfigureIecViewModel that depend on the validated field.</param>
        /// <param name="context">The validation context.</param>
        /// <returns>Null if the input is valid; otherwise, a <see cref="System.ComponentModel.DataAnnotations.ValidationResult"/>.</returns>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateRatedCurrent(object obj, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            var viewModel = (UserDefinedLoadConfigureIecViewModel)context.ObjectInstance;
            var iecLoad = viewModel.ElectricalLoad;
            var errorId = (string)null;
            // Starts from the stored current; when obj is a string, the parsed value replaces it,
            // otherwise the stored current is range-checked.
            var current = viewModel.Current;
            if(obj is string strToValidate
               && !double.TryParse(strToValidate, System.Globalization.NumberStyles.Float, viewModel.CurrentCulture, out current))
            {
                // A parse failure is reported on its own, and the range check is skipped.
                errorId = "SelectEnterValidValueRequest";
            }
            else if(!iecLoad.IsUserDefinedLoadCurrentInAllowedRange(current, out var minAllowed, out var maxAllowed))
            {
                // Builds the message from the allowed minimum and maximum that the load returns,
                // formatted in the view model's culture.
                errorId = LoadHelpers.CreateOutOfRangeErrorMsg(viewModel.CurrentCulture, minAllowed, maxAllowed);
            }

            return CreateValidationResult(errorId, nameof(UserDefinedLoadConfigureIecViewModel.Current));
        }

        /// <summary>
        /// Validates if user defined load power is in allowed range.
        /// </summary>
        /// <param name="obj">are the properties of the UserDefinedLoadConfigureIecViewModel that depend on the validated field.</param>
        /// <param name="context">The validation context.</param>
        /// <returns>Null if the input is valid; otherwise, a <see cref="System.ComponentModel.DataAnnotations.ValidationResult"/>.</returns>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateRatedPower(object obj, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            var viewModel = (UserDefinedLoadConfigureIecViewModel)context.ObjectInstance;
            var errorId = (string)null;
            // Checks the property value already set, not obj. Zero or negative asks for a value,
            // and above 500 asks for a lower one, with 500 appended after a "|" separator; exactly
            // 500 passes.
            switch(viewModel.ElectricalPower)
            {
                case var n when n <= 0:
                    errorId = "SelectValueRequest";
                    break;
                case var n when n > 500d:
                    errorId = "SelectEnterLowerValueRequest|" + 500d.ToString(viewModel.CurrentCulture);
                    break;
            }

            return errorId != null
                       ? new System.ComponentModel.DataAnnotations.ValidationResult(errorId, new[] { nameof(UserDefinedLoadConfigureIecViewModel.ElectricalPower) })
                       : System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }

        /// <summary>
        /// Validates if cable length is in allowed range for selected location.
        /// Voltage drop calculations might fail for very long cable lengths,
        /// and the calculations are not valid for very short cable lengths.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateCableLength(object obj, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            var viewModel = (UserDefinedLoadConfigureIecViewModel)context.ObjectInstance;
            // Delegates to LoadHelpers with the selected location and cable length.
            return LoadHelpers.ValidateCableLength(viewModel.SelectedLocation, viewModel.SelectedCableLength);
        }

        /// <summary>
        /// Returns a validation result for the given input using the passed error message.
        /// </summary>
        /// <param name="error">The error message for the error, or Null if no error should be created.</param>
        /// <param name="name">The name of the field or property to which the <paramref name="error"/> belongs.</param>
        /// <returns>An error result if the input is invalid; otherwise <see cref="System.ComponentModel.DataAnnotations.ValidationResult.Success"/>.</returns>
        private static System.ComponentModel.DataAnnotations.ValidationResult CreateValidationResult(string error, string name)
        {
            // A null error gives Success; otherwise the error is tied to the named member so the
            // UI can mark that field.
            return error != null ? new System.ComponentModel.DataAnnotations.ValidationResult(error, new[] { name }) : System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }
    }

    /// <summary>
    /// UL counterparts named in this file's CustomValidation attributes; both cast ObjectInstance
    /// to UserDefinedLoadConfigureUlViewModel.
    /// </summary>
    public static class UserDefinedLoadUlConfigureViewModelValidator
    {
        /// <summary>
        /// Validate if user defined load rated current is in allowed range.
        /// </summary>
        /// <param name="obj">are the properties of the UserDefinedLoadConfigureUlViewModel that depend on the validated field.</param>
        /// <param name="context">The validation context.</param>
        /// <returns>Null if the input is valid; otherwise, a <see cref="System.ComponentModel.DataAnnotations.ValidationResult"/>.</returns>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateRatedCurrent(object obj, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            var viewModel = (UserDefinedLoadConfigureUlViewModel)context.ObjectInstance;
            var ulLoad = viewModel.ElectricalLoad;
            var errorId = (string)null;
            // Same parsing as the IEC version: with culture "de-DE" the text "12,5" becomes 12.5
            // before the range check.
            var current = viewModel.Current;
            if(obj is string strToValidate
               && !double.TryParse(strToValidate, System.Globalization.NumberStyles.Float, viewModel.CurrentCulture, out current))
            {
                errorId = "SelectEnterValidValueRequest";
            }
            else if(!ulLoad.IsUserDefinedLoadCurrentInAllowedRange(current, out var minAllowed, out var maxAllowed))
            {
                errorId = LoadHelpers.CreateOutOfRangeErrorMsg(viewModel.CurrentCulture, minAllowed, maxAllowed);
            }

            // The error is attached to Current even though the attribute sits on
            // CurrentPreviewString.
            return errorId != null ? new System.ComponentModel.DataAnnotations.ValidationResult(errorId, new[] { nameof(UserDefinedLoadConfigureUlViewModel.Current) }) : System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }

        /// <summary>
        /// Validates if user defined load power is in allowed range.
        /// </summary>
        /// <param name="obj">are the properties of the UserDefinedLoadConfigureUlViewModel that depend on the validated field.</param>
        /// <param name="context">The validation context.</param>
        /// <returns>Null if the input is valid; otherwise, a <see cref="System.ComponentModel.DataAnnotations.ValidationResult"/>.</returns>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateRatedPower(object obj, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            var viewModel = (UserDefinedLoadConfigureUlViewModel)context.ObjectInstance;
            var errorId = (string)null;
            // Same limits as the IEC version: 0 fails, 500 passes, 500.01 fails.
            switch(viewModel.ElectricalPower)
            {
                case var n when n <= 0:
                    errorId = "SelectValueRequest";
                    break;
                case var n when n > 500d:
                    errorId = "SelectEnterLowerValueRequest|" + 500d.ToString(viewModel.CurrentCulture);
                    break;
            }

            return errorId != null
                       ? new System.ComponentModel.DataAnnotations.ValidationResult(errorId, new[] { nameof(UserDefinedLoadConfigureUlViewModel.ElectricalPower) })
                       : System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }
    }
}
