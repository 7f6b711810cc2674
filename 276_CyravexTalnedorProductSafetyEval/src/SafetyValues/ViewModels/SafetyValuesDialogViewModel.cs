using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels
{
    /// <summary>View model of the create safety values dialog.</summary>
    internal class SafetyValuesDialogViewModel : DialogViewModelBase, ISafetyValuesDialog
    {
        /// <summary>This class will be used to calculate the safety values.</summary>
        private readonly SafetyValuesDialogCalculation _calculation;

        /// <summary>The create command.</summary>
        private readonly DelegateCommand _createCommand;

        /// <summary>This class will be used to filter valid calculation options.</summary>
        private readonly SafetyValuesDialogFieldInformation _fieldInformation;

        /// <summary>Translator</summary>
        private readonly ITranslatorFactory _translator;

        /// <summary>Initializes a new instance of the <see cref="SafetyValuesDialogViewModel" /> class.</summary>
        /// <param name="popupService">Popup service for modal dialogs</param>
        /// <param name="cultureProvider">Provides the culture for formatting and other purposes.</param>
        /// <param name="translator">Translator from the plugin interface</param>
        /// <param name="vdmaInfo">Holds information about the selection vdma database</param>
        public SafetyValuesDialogViewModel(IPluginPopupService popupService, ICultureProvider cultureProvider, ITranslatorFactory translator, VdmaInfo vdmaInfo)
            : this(popupService, cultureProvider, null, translator, vdmaInfo)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="SafetyValuesDialogViewModel" /> class.</summary>
        /// <param name="popupService">Popup service for modal dialogs</param>
        /// <param name="cultureProvider">Provides the culture for formatting and other purposes.</param>
        /// <param name="useCase">The Use-case the dialog is working on</param>
        /// <param name="translator">Translator from the plugin interface</param>
        /// <param name="vdmaInfo">Holds information about the selection vdma database</param>
        public SafetyValuesDialogViewModel(IPluginPopupService popupService, ICultureProvider cultureProvider, UseCase useCase, ITranslatorFactory translator, VdmaInfo vdmaInfo)
            : base(popupService)
        {
            this._translator = translator;

            // This receives the view model before the options exist; field information is first
            // calculated only at the end of the constructor.
            _fieldInformation = new SafetyValuesDialogFieldInformation(this, useCase, vdmaInfo);
            _calculation = new SafetyValuesDialogCalculation(this, cultureProvider);

            _createCommand = new DelegateCommand(OnCreate, CanCreate);
            CreateCommandDefinition = new CustomCommandDefinition(_createCommand, "SafetyEvaluation.OtherDevice.AddSafetyValues.Accept");

            // define and set up options
            NormOption = new NormOptionViewModel(translator);
            SubsystemOption = new SubsystemOptionViewModel(translator, useCase);
            // NormOption and SubsystemOption must be built first, because their current selections
            // seed the calculation methods offered here. Both must already have a selection at
            // this point.
            CalculationFaultRateOption = new CalculationFaultRateOptionViewModel(NormOption.SelectedValue.Value, SubsystemOption.SelectedValue.Value, translator);
            IsoArchitectureOption = new ArchitectureIsoOptionViewModel("SafetyEvaluation.SafetyValues.ArchitectureIso", translator, false);
            // The architecture options are not base options, so a change here resets only the
            // architecture-dependent inputs, through ArchitectureOption_ValueChanged.
            IsoArchitectureOption.ValueChanged += ArchitectureOption_ValueChanged;
            IecArchitectureOption = new ArchitectureIecOptionViewModel(translator);
            IecArchitectureOption.ValueChanged += ArchitectureOption_ValueChanged;
            B10DOption = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.B10D", CalculationField.B10D, translator);
            B10Option = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.B10", CalculationField.B10, translator);
            MaxServiceLifetimeT1Option = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.MaxServiceLifetime", CalculationField.MaxServiceLifeTimeT1Channel1, translator);
            MtbfOption = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.Mtbf", CalculationField.Mtbf, translator);
            MttfdOption = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.Mttfd", CalculationField.Mttfd, translator);
            MttfOption = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.Mttf", CalculationField.Mttf, translator);
            RatioOfDangerousFailuresOption = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.RatioOfDangerousFailures", CalculationField.RatioOfDangerousFailures, translator);
            TestIntervalT2Option = new FrequencyOptionViewModel("SafetyEvaluation.SafetyValues.NumberOfOperations", CalculationField.TestIntervallT2Channel1, translator);
            DcOption = new DcOptionViewModel(popupService, translator);
            WellTriedComponentsOption = new BooleanOptionViewModel("SafetyEvaluation.SafetyValues.WellTriedComponents.Header", "SafetyEvaluation.SafetyValues.WellTriedComponents.Content", CalculationField.WellTriedComponents, translator);
            LambdaDOption = new DoubleOptionViewModel("SafetyEvaluation.SafetyValues.LambdaD", CalculationField.LambdaD, translator, true);
            CcfFactorOption = new CcfFactorsOptionViewModel(popupService, translator);
            CcfPointsOption = new CcfPointsOptionViewModel(popupService, translator);
            SafeStateOption = new SafeStateViaTestingChannelOption(translator);
            MttfdOfTestingChannelOption = new MttfdOfTestingChannelOption(translator);
            ArchitecturalConstraintsOption = new ArchitecturalConstraintsOptionViewModel(translator);
            SilOption = new SilOption(translator);
            PlOption = new PlOption(translator);
            PfhdOption = new PfhdOptionViewModel("SafetyEvaluation.SafetyValues.Pfh", CalculationField.Pfhd, translator, true);

            foreach (OptionViewModel option in BaseOptionViewModels)
            {
                // Multicast handlers run in the order they were subscribed. So the input options
                // are reset before Option_ValueChanged recalculates field information and results
                // from them.
                option.ValueChanged += BaseOption_ValueChanged;
                option.ValueChanged += Option_ValueChanged;
            }
            foreach (OptionViewModel option in InputOptionViewModels)
            {
                option.ValueChanged += Option_ValueChanged;
            }

            // display fields
            MttfdDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mttfd", CalculationField.Mttfd, cultureProvider, translator);
            LambdaDDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.LambdaD", CalculationField.LambdaD, cultureProvider, translator);
            PlDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Pl", CalculationField.Pl, cultureProvider, translator);
            SilDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Sil", CalculationField.Sil, cultureProvider, translator);
            SilClDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.MaxSil", CalculationField.SilCl, cultureProvider, translator);
            PfhdDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Pfh", CalculationField.Pfhd, cultureProvider, translator);
            WearRelatedServiceLifeOption = new DoubleOptionViewModel("SafetyEvaluation.SafetyValues.WearRelatedServiceLife", CalculationField.WearRelatedServiceLife, translator);
            WearRelatedServiceLifeDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.WearRelatedServiceLife", CalculationField.WearRelatedServiceLife, cultureProvider, translator);
            B10DDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.B10D", CalculationField.B10D, cultureProvider, translator);
            OrderNumberOption = new StringOptionViewModel("SafetyEvaluation.SafetyValues.OrderNumber", CalculationField.None, translator);
            ManufacturerOption = new StringOptionViewModel("SafetyEvaluation.SafetyValues.Manufacturer", CalculationField.None, translator);
            DescriptionOption = new StringOptionViewModel("SafetyEvaluation.SafetyValues.Description", CalculationField.None, translator);
            CcfPointsDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.CcfPoint", CalculationField.CcfPoints, cultureProvider, translator);
            // This must run last, once the display options exist, because updating the options
            // also updates every display option.
            _fieldInformation.CalculateFieldInformation(null);
        }

        /// <summary>Gets the base option view models.</summary>
        /// <value>The base option view models.</value>
        private IEnumerable<OptionViewModel> BaseOptionViewModels
        {
            get
            {
                yield return NormOption;
                yield return SubsystemOption;
                yield return CalculationFaultRateOption;
            }
        }

        /// <summary>Gets the definition of the command for creating the safety values.</summary>
        public CustomCommandDefinition CreateCommandDefinition { get; }

        /// <summary>Gets the display option view models.</summary>
        /// <value>The display option view models.</value>
        private IEnumerable<OptionViewModel> DisplayOptionViewModels
        {
            get
            {
                yield return PfhdDisplayOption;
                yield return PlDisplayOption;
                yield return SilDisplayOption;
                yield return SilClDisplayOption;
                yield return LambdaDDisplayOption;
                yield return WearRelatedServiceLifeDisplayOption;
                yield return B10DDisplayOption;
                yield return MttfdDisplayOption;
                yield return CcfPointsDisplayOption;
            }
        }

        /// <summary>Gets the input option view models.</summary>
        /// <value>The input option view models.</value>
        private IEnumerable<OptionViewModel> InputOptionViewModels
        {
            get
            {
                yield return CcfFactorOption;
                yield return CcfPointsOption;
                yield return B10Option;
                yield return B10DOption;
                yield return MttfOption;
                yield return MttfdOption;
                yield return MtbfOption;
                yield return MttfOption;
                yield return MaxServiceLifetimeT1Option;
                yield return TestIntervalT2Option;
                yield return RatioOfDangerousFailuresOption;
                yield return DcOption;
                yield return WellTriedComponentsOption;
                yield return MtbfOption;
                yield return PfhdOption;
                yield return SafeStateOption;
                yield return MttfdOfTestingChannelOption;
                yield return LambdaDOption;
                yield return SilOption;
                yield return PlOption;
                yield return ArchitecturalConstraintsOption;
            }
        }

        /// <summary>Gets or sets if the dialog got accepted or could not be closed.</summary>
        public bool Success { get; set; }

        /// <summary>Raises the architecture option value changed event.</summary>
        private void ArchitectureOption_ValueChanged(object sender, EventArgs e)
        {
            // The architecture decides which CCF, DC and well-tried inputs are valid, so these
            // four are cleared before recalculation.
            CcfFactorOption.ResetValue();
            CcfPointsOption.ResetValue();
            DcOption.ResetValue();
            WellTriedComponentsOption.ResetValue();

            Option_ValueChanged(sender, e);
        }

        /// <summary>This event methods resets all input options when a base option changes.</summary>
        private void BaseOption_ValueChanged(object sender, EventArgs e)
        {
            // input parameters
            ArchitecturalConstraintsOption.ResetValue();
            // A change of norm, subsystem or calculation method clears every numeric and list
            // input, so no value from the previous combination carries over. The architectures,
            // descriptive strings, SIL and PL are not reset here.
            B10DOption.ResetValue();
            B10Option.ResetValue();
            CcfFactorOption.ResetValue();
            CcfPointsOption.ResetValue();
            DcOption.ResetValue();
            WellTriedComponentsOption.ResetValue();
            LambdaDOption.ResetValue();
            MaxServiceLifetimeT1Option.ResetValue();
            MtbfOption.ResetValue();
            MttfdOfTestingChannelOption.ResetValue();
            MttfdOption.ResetValue();
            MttfOption.ResetValue();
            PfhdOption.ResetValue();
            RatioOfDangerousFailuresOption.ResetValue();
            SafeStateOption.ResetValue();
            TestIntervalT2Option.ResetValue();
        }

        /// <summary>Calculates the safety values.</summary>
        public Business.Calculation.SafetyValues CalculateSafetyValues(string dbFileName, string version)
        {
            return new Business.Calculation.SafetyValues
            {
                Calculation = CalculationFaultRateOption.SelectedValue.Value,
                ArchitecturalConstraints = ArchitecturalConstraintsOption.IsVisible ? ArchitecturalConstraintsOption.SelectedValue.Value : ArchitecturalConstraints.No,
                ArchitectureIso = IsoArchitectureOption.SelectedValue.Value,
                ArchitectureIec = IecArchitectureOption.SelectedValue.Value,
                B10 = B10Option.Value,
                B10D = B10DOption.Value,
                CcfFactor = CcfFactorOption.SelectedValue.Value,
                CcfPoints = CcfPointsOption.SelectedValue.Value,
                Dc = (int)DcOption.Value,
                WellTriedComponents = WellTriedComponentsOption.Value,
                Description = DescriptionOption.Value,
                LambdaD = LambdaDOption.Value,
                T2 = TestIntervalT2Option.Value.Amount,
                T2Frequency = TestIntervalT2Option.SelectedTimeSpan.Value,
                T1 = MaxServiceLifetimeT1Option.Value,
                T10d = WearRelatedServiceLifeDisplayOption.Value,
                Subsystem = SubsystemOption.SelectedValue.Value,
                Manufacturer = ManufacturerOption.Value,
                Mtbf = MtbfOption.Value,
                Mttf = MttfOption.Value,
                Mttfd = _calculation.CalculateMttfd(),
                MttfdOfTestingChannel = MttfdOfTestingChannelOption.SelectedValue.Value,
                Norm = NormOption.SelectedValue.Value,
                OrderNumber = OrderNumberOption.Value,
                Pfhd = PfhdOption.Value,
                Pl = PlOption.SelectedValue.Value,
                RatioOfFailures = (int)RatioOfDangerousFailuresOption.Value,
                SafeStateViaTestingChannel = SafeStateOption.SelectedValue.Value,
                Sil = _calculation.LimitedSil,
                CcfFactorEstimationSettings = CcfFactorOption.EstimationSettings,
                CcfPointsEstimationSettings = CcfPointsOption.EstimationSettings,
                DcEstimationSettings = DcOption.EstimationSettings,
                VdmaDbFileName = dbFileName,
                VdmaVersion = version,
            };
        }

        /// <summary>Determines whether this instance can create.</summary>
        private bool CanCreate()
        {
            // These null checks must come before AllBaseOptionsFilled, which reads
            // SelectedValue.Value without checking for null.
            if (NormOption.SelectedValue == null)
            {
                return false;
            }

            if (CalculationFaultRateOption.SelectedValue == null)
            {
                return false;
            }

            if (SubsystemOption.SelectedValue == null)
            {
                return false;
            }

            // if the ISO standard is selected for the norm, make sure an architecture is selected
            if (NormOption.SelectedValue.Value == SafetyStandard.Iso138491 && IsoArchitectureOption.SelectedValue == null)
            {
                return false;
            }

            // if the IEC or EN ISO standard is selected for the norm, make sure an architecture is selected
            if (NormOption.SelectedValue.Value == SafetyStandard.Iec62061 && IecArchitectureOption.SelectedValue == null)
            {
                return false;
            }

            // if the T2 value is a choice block, the unit mustn't be null
            if (TestIntervalT2Option.IsVisible)
            {
                // A visible T2 field needs a real unit; Irrelevant means none was chosen.
                if (TestIntervalT2Option.SelectedTimeSpan.Value == FrequencyTimeSpan.None)
                {
                    return false;
                }
            }

            // check if calculation worked
            if (!IsPfhDAndSilOrPlCalculated())
            {
                return false;
            }

            // AllBaseOptionsFilled also accepts an unselected architecture for SILCL (ISO) or
            // PlCcf (IEC), where the architecture is chosen later.
            return AllBaseOptionsFilled;
        }

        ///<summary>
        ///Checks if calculation of Pfhd and Sil/PL worked
        ///<para>(Faultrate-Calculation via Component and PLm-Calculation via Pl block<b>dont't</b> provide Sil/PL)</para>
        ///</summary>
        private bool IsPfhDAndSilOrPlCalculated()
        {
            // PFHd is always calculated
            if (string.IsNullOrWhiteSpace(PfhdDisplayOption.Value))
            {
                return false;
            }
            
            SafetyStandard standard = NormOption.SelectedValue.Value;
            switch (standard)
            {
                // if chosen calculation method provides SIL or PL fields are provided
                case SafetyStandard.Iec62061:
                    if (SilOption.SelectedValue.Value == SafetyIntegrityLevel.None)
                    {
                        return false;
                    }
                    break;
                case SafetyStandard.Iso138491:
                    if (PlOption.SelectedValue.Value == PerformanceLevel.None)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }
        /// <summary>Called when the create button was pressed.</summary>
        private void OnCreate()
        {
            // Success is set before Close, so whoever handles the closing sees the dialog as
            // accepted.
            Success = true;
            Close();
        }

        /// <summary>Raises the option value changed event.</summary>
        private void Option_ValueChanged(object sender, EventArgs e)
        {
            // The sender is null when the event does not come from an OptionViewModel; field
            // information is then recalculated for no particular source.
            _fieldInformation.CalculateFieldInformation(sender as OptionViewModel);
            _createCommand.RaiseCanExecuteChanged();
        }

        /// <summary>Sets an option if the value if available, else does nothing.</summary>
        /// <param name="option">The option to set.</param>
        /// <param name="value">The value to set.<para>If the value is not initial, will be used only if the option contains that as an available value.</para></param>
        /// <param name="fallback">The fallback value to set.<para>If the value is initial or the value is not available, will be used only if the option contains that as an available value.</para></param>
        private void SelectValue<T>(ListOptionViewModel<T> option, T value, T fallback) where T : struct
        {
            // If neither value is available, SelectedValue becomes null, and CanCreate then
            // returns false for the base options.
            option.SelectedValue = option.AvailableValues.FirstOrDefault(v => Equals(v.Value, value))
                                   ?? option.AvailableValues.FirstOrDefault(v => Equals(v.Value, fallback));
        }

        /// <summary>Set the options based on the provided safety values.</summary>
        public void SetSafetyValues(Business.Calculation.SafetyValues safetyValues)
        {
            // nothing to copy if safetyValues are null
            if (safetyValues == null)
            {
                return;
            }

            OrderNumberOption.Value = safetyValues.OrderNumber;
            ManufacturerOption.Value = safetyValues.Manufacturer;
            DescriptionOption.Value = safetyValues.Description;
            // Each of these three SelectValue calls can fire BaseOption_ValueChanged, which resets
            // every input option. That is why all input values below are assigned only after the
            // base options are set.
            SelectValue(NormOption, safetyValues.Norm, SafetyStandard.None);
            SelectValue(SubsystemOption, safetyValues.Subsystem, SubsystemType.None);
            SelectValue(CalculationFaultRateOption, safetyValues.Calculation, CalculationFaultrate.None);

            //check which norm the old safety values have
            switch (safetyValues.Norm)
            {
                case SafetyStandard.Iso138491:
                    // Changing the architecture resets the CCF, DC and well-tried options, so
                    // those are copied only after this switch.
                    SelectValue(IsoArchitectureOption, safetyValues.ArchitectureIso, ArchitectureIso.None);
                    break;
                case SafetyStandard.Iec62061:
                    SelectValue(IecArchitectureOption, safetyValues.ArchitectureIec, ArchitectureIec.None);
                    break;
                default:
                    // With no recognised norm, only the descriptive strings and the base options
                    // are restored; all figures are left at their defaults.
                    return;
            }

            B10Option.Value = safetyValues.B10;
            B10DOption.Value = safetyValues.B10D;
            SelectValue(CcfFactorOption, safetyValues.CcfFactor, CcfFactors.None);
            SelectValue(CcfPointsOption, safetyValues.CcfPoints, CcfPoints.Smaller65);

            LambdaDOption.Value = safetyValues.LambdaD;
            FrequencyTimeSpan t2FrequencyTimeSpan = safetyValues.T2Frequency;
            // Irrelevant is replaced by Cycles, because CanCreate refuses a visible T2 option
            // whose unit is Irrelevant.
            TestIntervalT2Option.SelectedTimeSpan = t2FrequencyTimeSpan == FrequencyTimeSpan.None
                ? TestIntervalT2Option.AvailableTimeSpans(_translator).FirstOrDefault(v => v.Value == FrequencyTimeSpan.Hour)
                : TestIntervalT2Option.AvailableTimeSpans(_translator).FirstOrDefault(v => v.Value == t2FrequencyTimeSpan);
            // The cast to long drops any fractional part, so a stored 2.9 comes back as 2.
            TestIntervalT2Option.Amount = (long)safetyValues.T2;
            MaxServiceLifetimeT1Option.Value = (long)safetyValues.T1;
            MtbfOption.Value = safetyValues.Mtbf;
            MttfOption.Value = safetyValues.Mttf;
            MttfdOption.Value = (long)safetyValues.Mttfd;

            SelectValue(MttfdOfTestingChannelOption, safetyValues.MttfdOfTestingChannel, TestingChannelMttfd.Smaller50);

            PfhdOption.Value = safetyValues.Pfhd;
            RatioOfDangerousFailuresOption.Value = safetyValues.RatioOfFailures;
            SelectValue(SafeStateOption, safetyValues.SafeStateViaTestingChannel, SafeState.No);
            DcOption.Value = (long)safetyValues.Dc;
            WellTriedComponentsOption.Value = safetyValues.WellTriedComponents;

            SelectValue(ArchitecturalConstraintsOption, safetyValues.ArchitecturalConstraints, ArchitecturalConstraints.No);

            // The estimation settings are assigned after the plain values, so the values set above
            // do not replace them.
            DcOption.SubsystemType = safetyValues.Subsystem;
            DcOption.EstimationSettings = safetyValues.DcEstimationSettings;
            CcfFactorOption.EstimationSettings = safetyValues.CcfFactorEstimationSettings;
            CcfPointsOption.EstimationSettings = safetyValues.CcfPointsEstimationSettings;

            switch (safetyValues.Norm)
            {
                case SafetyStandard.Iec62061:
                    SelectValue(SilOption, safetyValues.Sil, SafetyIntegrityLevel.None);
                    // IEC takes its CCF points from the CCF factor estimation, while ISO takes
                    // them from the CCF points estimation.
                    if (CcfFactorOption.EstimationSettings.Points.HasValue)
                    {
                        CcfPointsDisplayOption.SetValue((double)CcfFactorOption.EstimationSettings.Points.Value);
                    }
                    break;
                case SafetyStandard.Iso138491:
                    SelectValue(PlOption, safetyValues.Pl, PerformanceLevel.None);
                    if (CcfPointsOption.EstimationSettings.Points.HasValue)
                    {
                        CcfPointsDisplayOption.SetValue((double)CcfPointsOption.EstimationSettings.Points.Value);
                    }
                    break;
                default:
                    // For any other norm the CCF points display is cleared, so a value from an
                    // earlier selection is not shown.
                    CcfPointsDisplayOption.ResetValue();
                    break;
            }
        }

        /// <summary>Updates the values of the options.</summary>
        public void UpdateOptions(IReadOnlyCollection<FieldInformation> fieldInfo)
        {
            foreach (OptionViewModel option in InputOptionViewModels)
            {
                option.Update(fieldInfo);
            }

            // Results are computed after the input options take the new field information and
            // before the display options read it. Otherwise the displays would show the previous
            // results.
            _calculation.CalculateResultValues();

            foreach (OptionViewModel option in DisplayOptionViewModels)
            {
                option.Update(fieldInfo);
            }
        }

        /// <summary>Gets the Architectural Constraints option.</summary>
        public ListOptionViewModel<ArchitecturalConstraints> ArchitecturalConstraintsOption { get; }

        /// <summary>Gets the B10D display option.</summary>
        public DisplayOptionViewModel B10DDisplayOption { get; }

        /// <summary>Gets the B10D option.</summary>
        public IntegerOptionViewModel B10DOption { get; }

        /// <summary>Gets the B10 option.</summary>
        public IntegerOptionViewModel B10Option { get; }

        /// <summary>Gets the calculation fault rate option.</summary>
        public CalculationFaultRateOptionViewModel CalculationFaultRateOption { get; }

        /// <summary>Gets the Ccf Factor option.</summary>
        public CcfFactorsOptionViewModel CcfFactorOption { get; }

        /// <summary>Gets the Ccf Points display option.</summary>
        public DisplayOptionViewModel CcfPointsDisplayOption { get; }

        /// <summary>Gets the Ccf Points option.<para>Method for estimation PLCCF.</para></summary>
        public CcfPointsOptionViewModel CcfPointsOption { get; }

        /// <summary>Gets the Dc option.</summary>
        public DcOptionViewModel DcOption { get; }

        /// <summary>Gets the Well-Tried Value option.</summary>
        public BooleanOptionViewModel WellTriedComponentsOption { get; }

        /// <summary>Gets the Description option.</summary>
        public StringOptionViewModel DescriptionOption { get; }

        /// <summary>Gets the IEC architecture option.</summary>
        public ListOptionViewModel<ArchitectureIec> IecArchitectureOption { get; }

        /// <summary>Gets the ISO architecture option.</summary>
        public ListOptionViewModel<ArchitectureIso> IsoArchitectureOption { get; }

        /// <summary>Gets the Manufacturer option.</summary>
        public StringOptionViewModel ManufacturerOption { get; }

        /// <summary>Gets the LambdaD display option.</summary>
        public DisplayOptionViewModel LambdaDDisplayOption { get; }

        /// <summary>Gets the LambdaD option.</summary>
        public DoubleOptionViewModel LambdaDOption { get; }

        /// <summary>Gets the maximum service lifetime (T1) option.</summary>
        public IntegerOptionViewModel MaxServiceLifetimeT1Option { get; }

        /// <summary>Gets the Mtbf option.</summary>
        public IntegerOptionViewModel MtbfOption { get; }

        /// <summary>Gets the Mttfd display option.</summary>
        public DisplayOptionViewModel MttfdDisplayOption { get; }

        /// <summary>Gets the Mttfd testing channel option.</summary>
        public MttfdOfTestingChannelOption MttfdOfTestingChannelOption { get; }

        /// <summary>Gets the Mttfd option.</summary>
        public IntegerOptionViewModel MttfdOption { get; }

        /// <summary>Gets the Mttf option.</summary>
        public IntegerOptionViewModel MttfOption { get; }

        /// <summary>Gets the norm option.</summary>
        public ListOptionViewModel<SafetyStandard> NormOption { get; }

        /// <summary>Gets the Order Number option.</summary>
        public StringOptionViewModel OrderNumberOption { get; }

        /// <summary>Gets the Pfhd display option.</summary>
        public DisplayOptionViewModel PfhdDisplayOption { get; }

        /// <summary>Gets the Pfhd option.</summary>
        public PfhdOptionViewModel PfhdOption { get; }

        /// <summary>Gets the Pl display option.</summary>
        public DisplayOptionViewModel PlDisplayOption { get; }

        /// <summary>Gets the Pl option.</summary>
        public PlOption PlOption { get; }

        /// <summary>Gets the maximum ratio of dangerous failures option.</summary>
        public IntegerOptionViewModel RatioOfDangerousFailuresOption { get; }

        /// <summary>Gets the Safe-State-Via-Testing-Channel option.</summary>
        public SafeStateViaTestingChannelOption SafeStateOption { get; }

        /// <summary>Gets the SILCL display option.</summary>
        public DisplayOptionViewModel SilClDisplayOption { get; }

        /// <summary>Gets the Sil display option.</summary>
        public DisplayOptionViewModel SilDisplayOption { get; }

        /// <summary>Gets the Sil option.</summary>
        public SilOption SilOption { get; }

        /// <summary>Gets the subsystem option.</summary>
        public ListOptionViewModel<SubsystemType> SubsystemOption { get; }

        /// <summary>Gets the maximum test interval option.</summary>
        public FrequencyOptionViewModel TestIntervalT2Option { get; }

        /// <summary>Gets the wear-related service life option.</summary>
        public DisplayOptionViewModel WearRelatedServiceLifeDisplayOption { get; }

        /// <summary>Gets the wear-related service life option.</summary>
        public DoubleOptionViewModel WearRelatedServiceLifeOption { get; }

        /// <summary>Gets a value indicating whether the options needed to enable the ok button are filled.</summary>
        public bool AllBaseOptionsFilled
        {
            get
            {
                // SelectedValue is read without a null check here; CanCreate makes those checks
                // before calling this.
                if (NormOption.SelectedValue.Value == SafetyStandard.None)
                {
                    return false;
                }

                if (CalculationFaultRateOption.SelectedValue.Value == CalculationFaultrate.None)
                {
                    return false;
                }

                if (SubsystemOption.SelectedValue.Value == SubsystemType.None)
                {
                    return false;
                }

                // if the ISO standard is selected for the norm, make sure an architecture is selected
                // unless the faultrate is SILCL, because than the Architecture is selected later
                if (NormOption.SelectedValue.Value == SafetyStandard.Iso138491
                    && IsoArchitectureOption.SelectedValue.Value == ArchitectureIso.None
                    && CalculationFaultRateOption.SelectedValue.Value != CalculationFaultrate.Sil)
                {
                    return false;
                }

                // if the IEC or EN ISO standard is selected for the norm, make sure an architecture is selected
                // unless the faultrate is PLCCF, because than the Architecture is selected later
                if (NormOption.SelectedValue.Value == SafetyStandard.Iec62061
                    && IecArchitectureOption.SelectedValue.Value == ArchitectureIec.None
                    && CalculationFaultRateOption.SelectedValue.Value != CalculationFaultrate.Pl)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
