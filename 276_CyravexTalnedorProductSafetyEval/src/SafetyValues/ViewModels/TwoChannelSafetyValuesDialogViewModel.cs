/*
 * Backs a dialog that shows and edits the safety values of a two-channel group under ISO 13849-1
 * or IEC rules. SetSafetyValues is the entry point: it stores the group and standard, fills the
 * options from the group and from per-channel ChannelComponent values, chooses default selections,
 * then applies the field information for the standard and computes the results. Each change to an
 * input option or a test interval option copies the option values onto a clone of the group and
 * recalculates the display options through SafetyValuesService. Only the Create command writes the
 * option values back into the stored group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels
{
  /// <summary>
  /// Option view models are created once in the constructor and reused for every group passed to
  /// SetSafetyValues.
  /// </summary>
  internal class TwoChannelSafetyValuesDialogViewModel : DialogViewModelBase
  {
    /// <summary>
    /// Bound to OnCreate and CanCreate; CalculateResultValues raises CanExecuteChanged on it after
    /// each recalculation, so the Create button follows the latest values.
    /// </summary>
    private readonly DelegateCommand _createCommand;
    private readonly ICultureProvider _cultureProvider;
    private readonly SafetyValuesService _service;
    /// <summary>
    /// Null until SetSafetyValues runs; CalculateResultValues and CanCreate clone it, so they
    /// depend on that call having happened first.
    /// </summary>
    private TwoChannelGroup _group;
    /// <summary>
    /// Chooses between the ISO and IEC field sets in CalculateFieldInformation.
    /// </summary>
    private SafetyStandard _safetyStandard;
    private readonly ResultFormatter _resultFormatter;
    /// <summary>
    /// Holds Pfhd.None until the first calculation and is replaced with the service result in
    /// CalculateResultValues.
    /// </summary>
    private Pfhd _pfhd = Pfhd.None;

    public TwoChannelSafetyValuesDialogViewModel(
      IPluginPopupService popupService,
      ICultureProvider cultureProvider,
      ITranslatorFactory translator) : base(popupService)
    {
      _resultFormatter = new ResultFormatter(cultureProvider);
      _cultureProvider = cultureProvider;
      _service = new SafetyValuesService(null, null);
      _createCommand = new DelegateCommand(OnCreate, CanCreate);
      CreateCommandDefinition = new CustomCommandDefinition(_createCommand, "SafetyEvaluation.OtherDevice.AddSafetyValues.Accept");
      IsoArchitectureOption = new ArchitectureIsoOptionViewModel("SafetyEvaluation.SafetyValues.ArchitectureCategory", translator, true);
      Mttfd1Option = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mttfd1", CalculationField.Mttfd1, cultureProvider, translator);
      Mttfd2Option = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mttfd2", CalculationField.Mttfd2, cultureProvider, translator);
      MttfdDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mttfd", CalculationField.Mttfd, cultureProvider, translator);
      CcfFactorOption = new CcfFactorsOptionViewModel(popupService, translator);
      CcfPointsOption = new CcfPointsOptionViewModel(popupService, translator);
      TestIntervalT2Channel1Option = new FrequencyOptionViewModel("SafetyEvaluation.SafetyValues.NumberOfOperationsChannel1", CalculationField.TestIntervallT2Channel1, translator);
      TestIntervalT2Channel2Option = new FrequencyOptionViewModel("SafetyEvaluation.SafetyValues.NumberOfOperationsChannel2", CalculationField.TestIntervallT2Channel2, translator);
      Dc1Option = new DcOptionViewModel(CalculationField.Dc1, popupService, translator);
      Dc2Option = new DcOptionViewModel(CalculationField.Dc2, popupService, translator);
      MaxServiceLifetimeT1Channel1Option = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.MaxServiceLifetimeChannel1", CalculationField.MaxServiceLifeTimeT1Channel1, translator);
      MaxServiceLifetimeT1Channel2Option = new IntegerOptionViewModel("SafetyEvaluation.SafetyValues.MaxServiceLifetimeChannel2", CalculationField.MaxServiceLifeTimeT1Channel2, translator);
      ArchitecturalConstraintsOption = new ArchitecturalConstraintsOptionViewModel(translator);
      // Made visible at once, and again in UpdateOptions, so the description stays shown whatever
      // the field information says.
      DescriptionOption = new StringOptionViewModel("SafetyEvaluation.SafetyValues.Description", CalculationField.None, translator) { IsVisible = true };
      MttfdDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mttfd", CalculationField.Mttfd, cultureProvider, translator);
      LambdaDDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.LambdaD", CalculationField.LambdaD, cultureProvider, translator);
      LambdaD1Option = new DoubleOptionViewModel("SafetyEvaluation.SafetyValues.LambdaD1", CalculationField.LambdaD1, translator);
      LambdaD2Option = new DoubleOptionViewModel("SafetyEvaluation.SafetyValues.LambdaD2", CalculationField.LambdaD2, translator);
      PlDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Pl", CalculationField.Pl, cultureProvider, translator);
      SilDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Sil", CalculationField.Sil, cultureProvider, translator);
      SilClDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.MaxSil", CalculationField.SilCl, cultureProvider, translator);
      PfhdDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Pfh", CalculationField.Pfhd, cultureProvider, translator);
      DcDisplayOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.DC", CalculationField.Dc, cultureProvider, translator);

      // The options listed in InputOptionViewModels and the two editable test interval options
      // trigger a recalculation when their value changes. Other display options are written by the
      // calculation and are not subscribed.
      foreach (var option in InputOptionViewModels)
      {
        option.ValueChanged += InputOptionViewModel_ValueChanged;
      }

      TestIntervalT2Channel1Option.ValueChanged += InputOptionViewModel_ValueChanged;
      TestIntervalT2Channel2Option.ValueChanged += InputOptionViewModel_ValueChanged;
    }

    public ListOptionViewModel<ArchitecturalConstraints> ArchitecturalConstraintsOption { get; }

    public CcfFactorsOptionViewModel CcfFactorOption { get; }

    public CcfPointsOptionViewModel CcfPointsOption { get; }

    public CustomCommandDefinition CreateCommandDefinition { get; }

    public DcOptionViewModel Dc1Option { get; }

    public DcOptionViewModel Dc2Option { get; }

    public DisplayOptionViewModel DcDisplayOption { get; }

    public StringOptionViewModel DescriptionOption { get; }

    /// <summary>
    /// Options that receive field information only after the results are recalculated in
    /// UpdateOptions; some of them, such as the test intervals, are also editable.
    /// </summary>
    private IEnumerable<OptionViewModel> DisplayOptionViewModels
    {
      get
      {
        yield return PfhdDisplayOption;
        yield return PlDisplayOption;
        yield return SilDisplayOption;
        yield return SilClDisplayOption;
        yield return LambdaDDisplayOption;
        yield return LambdaD1Option;
        yield return LambdaD2Option;
        yield return MttfdDisplayOption;
        yield return Mttfd1Option;
        yield return Mttfd2Option;
        yield return MaxServiceLifetimeT1Channel1Option;
        yield return MaxServiceLifetimeT1Channel2Option;
        yield return TestIntervalT2Channel1Option;
        yield return TestIntervalT2Channel2Option;
        yield return DcDisplayOption;
      }
    }

    /// <summary>
    /// Options that receive field information before the recalculation in UpdateOptions; each of
    /// them is also subscribed to trigger a recalculation.
    /// </summary>
    private IEnumerable<OptionViewModel> InputOptionViewModels
    {
      get
      {
        yield return Dc1Option;
        yield return Dc2Option;
        yield return DescriptionOption;
        yield return IsoArchitectureOption;
        yield return CcfFactorOption;
        yield return CcfPointsOption;
        yield return ArchitecturalConstraintsOption;
      }
    }

    public ListOptionViewModel<ArchitectureIso> IsoArchitectureOption { get; }
    public DoubleOptionViewModel LambdaD1Option { get; }
    public DoubleOptionViewModel LambdaD2Option { get; }
    public DisplayOptionViewModel LambdaDDisplayOption { get; }
    public IntegerOptionViewModel MaxServiceLifetimeT1Channel1Option { get; }
    public IntegerOptionViewModel MaxServiceLifetimeT1Channel2Option { get; }
    public DisplayOptionViewModel Mttfd1Option { get; }
    public DisplayOptionViewModel Mttfd2Option { get; }
    public DisplayOptionViewModel MttfdDisplayOption { get; }
    public DisplayOptionViewModel PfhdDisplayOption { get; }
    public DisplayOptionViewModel PlDisplayOption { get; }
    public DisplayOptionViewModel SilClDisplayOption { get; }
    public DisplayOptionViewModel SilDisplayOption { get; }
    public FrequencyOptionViewModel TestIntervalT2Channel1Option { get; }
    public FrequencyOptionViewModel TestIntervalT2Channel2Option { get; }


    private void CalculateFieldInformation()
    {
      // ISO 13849-1 uses one fixed field set, while any other standard takes its field set from
      // the group's subsystem type.
      var fields = _safetyStandard == SafetyStandard.Iso138491
        ? RelevantFields.ForTwoChannelsIso()
        : RelevantFields.ForTwoChannelsIec(_group.SubsystemType);

      // The sequence is turned into a list because UpdateOptions hands the same collection to
      // every option.
      UpdateOptions(fields.ToList());
    }

    private void CalculateResultValues()
    {
      // Works on a clone so the group passed in stays unchanged until the user confirms with
      // Create.
      var twoChannelGroup = (TwoChannelGroup)_group.Clone();
      SetModelValues(twoChannelGroup);

      var result = _service.GetSafetyValues(twoChannelGroup);

      DescriptionOption.Value = result.Description;
      LambdaDDisplayOption.SetValue(result.LambdaD);
      // A NaN MTTFd is shown as an empty string rather than as a formatted duration.
      MttfdDisplayOption.SetValue(double.IsNaN(result.Mttfd) ? "" : _resultFormatter.Duration(result.Mttfd, 2));

      // The Pfhd value is kept in a field and displayed in exponential form using the current
      // culture.
      _pfhd = result.Pfhd;
      PfhdDisplayOption.SetValue(_pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));
      PlDisplayOption.SetValue(result.Pl);
      SilDisplayOption.SetValue(result.Sil);
      SilClDisplayOption.SetValue(result.GetSilCl());
      // The DC result goes through Percent.FromNumber and AsNumber before being shown as a double.
      DcDisplayOption.SetValue((double)Percent.FromNumber(result.Dc).AsNumber());

      // Tells the command to query CanCreate again, because the new values may change whether a
      // safety level can be reached.
      _createCommand.RaiseCanExecuteChanged();
    }

    private bool CanCreate()
    {
      // A visible architectural constraints option with no selection blocks creation;
      // SetModelValues would otherwise read SelectedValue.Value from a null selection.
      if (ArchitecturalConstraintsOption.IsVisible && ArchitecturalConstraintsOption.SelectedValue == null)
        return false;

      // Creation is allowed only if a clone carrying the current option values reports a safety
      // level, so checking never changes the stored group.
      var twoChannelGroup = (TwoChannelGroup)_group.Clone();
      SetModelValues(twoChannelGroup);
      return twoChannelGroup.HasSafetyLevel();
    }

    private void InputOptionViewModel_ValueChanged(object sender, EventArgs e)
    {
      CalculateResultValues();
    }

    /// <summary>
    /// The only place where option values are written into the stored group itself; the dialog
    /// closes right after.
    /// </summary>
    private void OnCreate()
    {
      SetModelValues(_group);
      Close();
    }

    /// <summary>
    /// For each list option, selects the entry that matches the group's current value, otherwise a
    /// fixed fallback entry. If neither exists, the selection becomes null.
    /// </summary>
    private void SetDefaultValues()
    {
      // If the group's CCF points have no matching entry, Smaller65 is selected.
      CcfPointsOption.SelectedValue = CcfPointsOption.AvailableValues.FirstOrDefault(x => x.Value == _group.CcfPoints) ??
                                      CcfPointsOption.AvailableValues.FirstOrDefault(x => x.Value == CcfPoints.Smaller65);
      CcfFactorOption.SelectedValue = CcfFactorOption.AvailableValues.FirstOrDefault(x => x.Value == _group.CcfFactors) ??
                                      CcfFactorOption.AvailableValues.FirstOrDefault(x => x.Value == CcfFactors.None);

      var values = IsoArchitectureOption.AvailableValues;
      IsoArchitectureOption.SelectedValue = values.FirstOrDefault(x => x.Value == _group.Category) ??
                                            values.FirstOrDefault(x => x.Value == ArchitectureIso.None);

      DescriptionOption.Value = _group.Description;

      var architecturalConstraintValues = ArchitecturalConstraintsOption.AvailableValues;
      // Yes is the fallback for architectural constraints, matching the selection rule in
      // SetSafetyValues.
      ArchitecturalConstraintsOption.SelectedValue = architecturalConstraintValues.FirstOrDefault(x => x.Value == _group.ArchitecturalConstraints) ??
                                                     architecturalConstraintValues.FirstOrDefault(x => x.Value == ArchitecturalConstraints.Yes);
    }

    /// <summary>
    /// Copies every option value onto the given group. It is used on clones for calculation and on
    /// the stored group when creating.
    /// </summary>
    public void SetModelValues(TwoChannelGroup twoChannelGroup)
    {
      // A null selection leaves the group's existing CCF points, CCF factors or category as they
      // were.
      if (CcfPointsOption.SelectedValue != null)
        twoChannelGroup.CcfPoints = CcfPointsOption.SelectedValue.Value;

      if (CcfFactorOption.SelectedValue != null)
        twoChannelGroup.CcfFactors = CcfFactorOption.SelectedValue.Value;

      if (IsoArchitectureOption.SelectedValue != null)
        twoChannelGroup.Category = IsoArchitectureOption.SelectedValue.Value;

      twoChannelGroup.Dc1 = (int)Dc1Option.Value;
      twoChannelGroup.Dc1EstimationSettings = Dc1Option.EstimationSettings;
      twoChannelGroup.Dc2 = (int)Dc2Option.Value;
      twoChannelGroup.Dc2EstimationSettings = Dc2Option.EstimationSettings;

      // Channel 1 test interval goes to the top channel and channel 2 to the bottom channel, each
      // as an amount plus the selected time unit value.
      twoChannelGroup.TopChannel.T2 = TestIntervalT2Channel1Option.Amount;
      twoChannelGroup.TopChannel.T2Frequency = TestIntervalT2Channel1Option.SelectedTimeSpan.Value;
      twoChannelGroup.BottomChannel.T2 = TestIntervalT2Channel2Option.Amount;
      twoChannelGroup.BottomChannel.T2Frequency = TestIntervalT2Channel2Option.SelectedTimeSpan.Value;

      twoChannelGroup.Description = DescriptionOption.Value;
      // When the constraints option is hidden, null is stored instead of a selection.
      twoChannelGroup.ArchitecturalConstraints = ArchitecturalConstraintsOption.IsVisible ? ArchitecturalConstraintsOption.SelectedValue.Value : null;
      twoChannelGroup.CcfPointsEstimationSettings = CcfPointsOption.EstimationSettings;
      twoChannelGroup.CcfFactorEstimationSettings = CcfFactorOption.EstimationSettings;
    }

    /// <summary>
    /// Loads a group for editing: fills the options, applies defaults and field information, then
    /// computes the results.
    /// </summary>
    public void SetSafetyValues(TwoChannelGroup group, SafetyStandard safetyStandard)
    {
      // Assigned first so that any recalculation raised by the option assignments below has a
      // group and standard to work with.
      _group = group;
      _safetyStandard = safetyStandard;

      // Per-channel MTTFd, T1, T2 and lambda D are read through ChannelComponent wrappers of the
      // top and bottom channels.
      var safetyValuesChannel1 = new ChannelComponent(_group.TopChannel);
      var safetyValuesChannel2 = new ChannelComponent(_group.BottomChannel);

      DescriptionOption.Value = _group.Description;
      Mttfd1Option.SetValue(double.IsNaN(safetyValuesChannel1.Mttfd) ? "" : _resultFormatter.Duration(safetyValuesChannel1.Mttfd, 2));
      Mttfd2Option.SetValue(double.IsNaN(safetyValuesChannel2.Mttfd) ? "" : _resultFormatter.Duration(safetyValuesChannel2.Mttfd, 2));

      Dc1Option.Value = group.Dc1;
      Dc1Option.SubsystemType = group.SubsystemType;
      Dc1Option.EstimationSettings = group.Dc1EstimationSettings;
      Dc2Option.Value = group.Dc2;
      Dc2Option.SubsystemType = group.SubsystemType;
      Dc2Option.EstimationSettings = group.Dc2EstimationSettings;

      // The T2 amount is cast to long for the frequency option, and the time unit is the list
      // entry whose value equals the channel's T2 frequency.
      TestIntervalT2Channel1Option.Amount = (long)safetyValuesChannel1.T2;
      TestIntervalT2Channel1Option.SelectedTimeSpan =
        TestIntervalT2Channel1Option.AvailableTimeSpanList.FirstOrDefault(t => t.Value == safetyValuesChannel1.T2Frequency);
      // Test intervals stay editable and recalculate on change, while T1 and lambda D below are
      // disabled and only shown.
      TestIntervalT2Channel1Option.IsEnabled = true;

      TestIntervalT2Channel2Option.Amount = (long)safetyValuesChannel2.T2;
      TestIntervalT2Channel2Option.SelectedTimeSpan =
        TestIntervalT2Channel2Option.AvailableTimeSpanList.FirstOrDefault(t => t.Value == safetyValuesChannel2.T2Frequency);
      TestIntervalT2Channel2Option.IsEnabled = true;

      MaxServiceLifetimeT1Channel1Option.Value = (long)safetyValuesChannel1.T1;
      MaxServiceLifetimeT1Channel1Option.IsEnabled = false;
      MaxServiceLifetimeT1Channel2Option.Value = (long)safetyValuesChannel2.T1;
      MaxServiceLifetimeT1Channel2Option.IsEnabled = false;
      LambdaD1Option.Value = safetyValuesChannel1.LambdaD;
      LambdaD1Option.IsEnabled = false;
      LambdaD2Option.Value = safetyValuesChannel2.LambdaD;
      LambdaD2Option.IsEnabled = false;

      // Same match-or-Yes rule as SetDefaultValues, which runs right after and applies it again.
      ArchitecturalConstraintsOption.SelectedValue = ArchitecturalConstraintsOption.AvailableValues.FirstOrDefault(v => v.Value == _group.ArchitecturalConstraints) ??
                                                     ArchitecturalConstraintsOption.AvailableValues.FirstOrDefault(v => v.Value == ArchitecturalConstraints.Yes);
      CcfPointsOption.EstimationSettings = group.CcfPointsEstimationSettings;
      CcfFactorOption.EstimationSettings = group.CcfFactorEstimationSettings;

      // Defaults come before the field information so that option updates and calculations see
      // complete selections.
      SetDefaultValues();
      CalculateFieldInformation();
      // Computes the results once more after CalculateFieldInformation, which has already
      // calculated them once through UpdateOptions.
      CalculateResultValues();
    }

    /// <summary>
    /// Order matters: input options receive the field information first, the results are then
    /// recalculated from them, and only then do the display options receive the field information
    /// on top of fresh values.
    /// </summary>
    private void UpdateOptions(IReadOnlyCollection<FieldInformation> fieldInfo)
    {
      foreach (var option in InputOptionViewModels)
        option.Update(fieldInfo);

      // Forced visible again after the update, whatever the field information set.
      DescriptionOption.IsVisible = true;

      // Recalculates before the display options are updated, so their update works on current
      // results.
      CalculateResultValues();

      // Display options are neither subscribed to ValueChanged nor part of the input list, so
      // updating them here does not trigger another calculation through this class.
      foreach (var option in DisplayOptionViewModels)
        option.Update(fieldInfo);
    }
  }
}
