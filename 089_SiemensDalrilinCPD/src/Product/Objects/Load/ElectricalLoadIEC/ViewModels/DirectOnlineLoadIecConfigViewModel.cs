/*
 * Edits a direct-online IEC motor load. It keeps rated power, rated current, operating mode,
 * efficiency class, starting current factor and cable settings in the wrapped ElectricalLoad
 * model, and exposes the option lists the view binds to. Power and current are coupled: choosing a
 * power sets the current to the smallest default current for that power, and entering a current
 * while no power is chosen derives a power from it. Derived changes run inside SavingDisabler
 * scopes so one user edit leads to one save. The static validator class reads the view model back
 * through ValidationContext and returns resource keys, with a bound appended after "|" where one
 * applies.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels
{
  /// <summary>
  /// Periodic settings and outside cable characteristics are handled by child view models that save
  /// through this one.
  /// </summary>
  public class DirectOnlineLoadIecConfigViewModel : DirectOnlineLoadBaseConfigViewModel<ElectricalLoadIecModel>
  {
    /// <summary>
    /// Smallest default current for the current power, voltage and efficiency class; only
    /// SetDefaultCurrent writes it, and that runs from Initialize and from the power/current
    /// coupling.
    /// </summary>
    private double m_RatedCurrentDefaultValueForPower;

    /// <summary>
    /// Raw text of the current field; it may hold text that does not parse, which the validator
    /// reports and OnUnloaded clears.
    /// </summary>
    private string m_SelectedRatedCurrentString;
    private readonly ICpdService m_CpdService;
    private readonly ILoadDataProviderIec m_LoadDataProvider;
    private readonly IInfeedIecHelper m_InfeedHelper;

    public IIecElectricalNetProperties NetProperties => ElectricalLoad.ElectricalNet;

    public ICommand UnloadedCommand => new DelegateCommand(OnUnloaded);

    /// <summary>
    /// Offered powers in watts, headed by 0 as the "no power chosen" entry, followed by the powers
    /// for the net's minimum nominal voltage and the selected efficiency class; the list is rebuilt
    /// on every read.
    /// </summary>
    public IEnumerable<int> RatedPowers => new[] { 0 }.Concat(
      IecConstants.GetPowersFromVoltage(NetProperties.NominalVoltage.Minimum.GetInt(Unit.Volt), SelectedEfficiencyClass));

    [ShouldTriggerSave]
    [CustomValidation(typeof(DirectOnlineLoadIecConfigViewModelValidator), nameof(DirectOnlineLoadIecConfigViewModelValidator.ValidateRatedPower))]
    public int SelectedRatedPower
    {
      get => ElectricalLoad.Power?.AsUnit(Unit.Watt).AsInt() ?? 0;
      set
      {
        // Values not in the list are snapped by GetNearestPowerValue, so the model only stores a
        // listed power or 0.
        value = (RatedPowers.Contains(value) ? value : GetNearestPowerValue(value));
        ElectricalLoad.Power = ValueWithUnit.Create(value, Unit.Watt);
        // The nested SelectedRatedCurrent set finds a nonzero power, or a zero current when the
        // power is 0, so it never derives a power back here.
        using (SavingDisabler.DisableScope())
          SelectCurrentFromPower();
        SetLoadTypeSymbol();
        OnPropertyChanged(nameof(this.SelectedRatedPower));
        using (SavingDisabler.DisableScope()) // avoid saving when switching to operationMode automatically
        {
          OnPropertyChanged(nameof(this.HideCurrentErrorMessage));
          // OperationModes depends on the power (Periodic only up to 5.5 kW), so the mode list and
          // selection are re-announced after every power change.
          OnPropertyChanged(nameof(this.OperationModes));
          OnPropertyChanged(nameof(this.SelectedOperationMode));
          OnPropertyChanged(nameof(this.ShowPeriodicConfiguration));
          OnPropertyChanged(nameof(this.IsOperatingModeContinuous));
        }
      }
    }

    public IEnumerable<double> RatedCurrents => ProvideCurrentOptions();

    [ShouldTriggerSave]
    public double SelectedRatedCurrent
    {
      get => ElectricalLoad.Current?.AsUnit(Unit.Ampere).AsDouble() ?? 0;
      set
      {
        // The current is stored first because SelectPowerFromCurrent reads SelectedRatedCurrent
        // back from the model.
        ValueWithUnit current = ValueWithUnit.Create(value, Unit.Ampere);
        ElectricalLoad.Current = current;
        using (SavingDisabler.DisableScope())
        {
          // A power is derived only when none is chosen; the periodic application current is kept
          // in step with the rated current.
          SelectPowerFromCurrent();
          PeriodicConfiguration.SelectedApplicationMotorCurrent = value;
        }
        // Replaces whatever the user typed with the value formatted in CurrentCulture, which also
        // clears a parse error shown on the text.
        SelectedRatedCurrentDisplayString = value.ToString(CurrentCulture);
        SetLoadTypeSymbol();
        OnPropertyChanged(nameof(this.SelectedRatedCurrent));
        OnPropertyChanged(nameof(this.IsCurrentDefaultValue));
        using (SavingDisabler.DisableScope()) // avoid saving when switching to operationMode automatically
        {
          OnPropertyChanged(nameof(this.HideCurrentErrorMessage));
          OnPropertyChanged(nameof(this.OperationModes));
          OnPropertyChanged(nameof(this.SelectedOperationMode));
          OnPropertyChanged(nameof(this.ShowPeriodicConfiguration));
          OnPropertyChanged(nameof(this.IsOperatingModeContinuous));
        }
      }
    }

    /// <summary>
    /// True only when a power is chosen and the current matches the cached default for it; with
    /// power 0 it is false even when both values are 0.
    /// </summary>
    public bool IsCurrentDefaultValue =>
      SelectedRatedPower != 0 && m_RatedCurrentDefaultValueForPower.IsEqual(SelectedRatedCurrent);

    [CustomValidation(typeof(DirectOnlineLoadIecConfigViewModelValidator), nameof(DirectOnlineLoadIecConfigViewModelValidator.ValidateRatedCurrentDisplayString))]
    public string SelectedRatedCurrentDisplayString
    {
      get => m_SelectedRatedCurrentString;
      set
      {
        m_SelectedRatedCurrentString = value;
        OnPropertyChanged(nameof(this.SelectedRatedCurrentDisplayString));
        OnPropertyChanged(nameof(this.HideCurrentErrorMessage));
      }
    }

    /// <summary>
    /// Receives either a double from the drop-down list or the typed string; strings that do not
    /// parse in CurrentCulture are ignored here and left for ValidateRatedCurrentDisplayString to
    /// report.
    /// </summary>
    public ICommand CurrentSelectedCommand => new DelegateCommand<object>(param =>
    {
      // To support selecting from combobox and selecting default value
      if (param is double currentValue)
      {
        SelectedRatedCurrent = currentValue;
      }
      else if (param is string currentDisplayString &&
               double.TryParse(currentDisplayString, NumberStyles.Float, CurrentCulture, out double doubleValue))
      {
        // Only update if the value differs from SelectedRatedCurrent
        if (SelectedRatedCurrent.ToString(CurrentCulture) != currentDisplayString)
        {
          SelectedRatedCurrent = doubleValue;
        }
      }
    });

    /// <summary>
    /// Compares the text literally, so only exactly "0" counts; other spellings of zero are not
    /// matched here.
    /// </summary>
    public bool HideCurrentErrorMessage => SelectedRatedPower == 0 && SelectedRatedCurrentDisplayString == "0";

    [ShouldTriggerSave]
    [OneOf(nameof(OperationModes), "SelectValueRequest")]
    public MotorOperatingMode SelectedOperationMode
    {
      get => ElectricalLoad.OperatingMode;
      set
      {
        // Setting the same mode returns early, so no notifications or save follow.
        if (ElectricalLoad.OperatingMode == value)
          return;
        ElectricalLoad.OperatingMode = value;
        using (SavingDisabler.DisableScope())
        {
          // When switching to Periodic with no application current yet, the rated current seeds
          // it; an existing nonzero application current is kept.
          if (value == MotorOperatingMode.Periodic && PeriodicConfiguration.SelectedApplicationMotorCurrent.IsZero())
            PeriodicConfiguration.SelectedApplicationMotorCurrent = SelectedRatedCurrent;
        }
        OnPropertyChanged(nameof(this.SelectedOperationMode));
        OnPropertyChanged(nameof(this.IsOperatingModeContinuous));
        OnPropertyChanged(nameof(this.ShowPeriodicConfiguration));
      }
    }

    [ShouldTriggerSave]
    public double SelectedStartingCurrentFactor
    {
      get => ElectricalLoad.StartingCurrentFactor.AsDouble();
      set
      {
        ElectricalLoad.StartingCurrentFactor = ValueWithUnit.Create(value, Unit.Ampere);
        OnPropertyChanged(nameof(this.SelectedStartingCurrentFactor));
      }
    }

    public IEnumerable<MotorOperatingMode> OperationModes
    {
      get
      {
        yield return MotorOperatingMode.Continuous;
        // Example: at 5.5 kW or less the list is Continuous, Periodic; above that only Continuous.
        if (ElectricalLoad.Power <= (5.5).As(Unit.KiloWatt))
          yield return MotorOperatingMode.Periodic;
      }
    }

    public bool ShowPeriodicConfiguration => SelectedOperationMode == MotorOperatingMode.Periodic;

    public bool IsOperatingModeContinuous => !ShowPeriodicConfiguration;

    [ShouldTriggerSave]
    public bool IntegrateInConcurrencyGroup
    {
      // Any group other than None reads as true, and writing true always stores
      // ConcurrencyGroup.Default, so a different group is replaced.
      get => ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None;
      set
      {
        ElectricalLoad.ConcurrencyGroup = value ? ConcurrencyGroup.Default : ConcurrencyGroup.None;
        OnPropertyChanged(nameof(this.IntegrateInConcurrencyGroup));
      }
    }

    [ShouldTriggerSave]
    public MotorEfficiencyClass SelectedEfficiencyClass
    {
      get => ElectricalLoad.MotorEfficiencyClass;
      set
      {
        ElectricalLoad.MotorEfficiencyClass = value;
        // Changing the efficiency class also resets the starting current factor to the value
        // LoadHelpers gives for that class, overwriting a manual entry.
        SelectedStartingCurrentFactor = LoadHelpers.GetStartingFactor(value);
        OnPropertyChanged(nameof(this.SelectedEfficiencyClass));
        OnPropertyChanged(nameof(this.RatedCurrents));
        OnPropertyChanged(nameof(this.SelectedStartingCurrentFactor));
      }
    }
    public static int MinimumCableLength => IecConstants.MinimumCableLength;

    public static int MaximumCableLength => IecConstants.MaximumCableLength;

    [ShouldTriggerSave]
    [CustomValidation(typeof(DirectOnlineLoadIecConfigViewModelValidator), nameof(DirectOnlineLoadIecConfigViewModelValidator.ValidateCableLength))]
    public int SelectedCableLength
    {
      // Total cable length from LoadIecHelpers in whole metres, 0 when none is set.
      get => LoadIecHelpers.GetCompleteCableLength(ElectricalLoad)?.GetInt(Unit.Meter) ?? 0;
      set
      {
        LoadIecHelpers.SetCompleteCableLength(ElectricalLoad, value.As(Unit.Meter));
        OnPropertyChanged(nameof(this.SelectedCableLength));
      }
    }

    [ShouldTriggerSave]
    public double SelectedMinimumCrossSection
    {
      get => ElectricalLoad.MinimumCableCrossSectionOutside.GetDouble(Unit.SquareMilliMeter);
      set
      {
        ElectricalLoad.MinimumCableCrossSectionOutside = ValueWithUnit.Create(value, Unit.SquareMilliMeter);
        OnPropertyChanged(nameof(this.SelectedMinimumCrossSection));
      }
    }

    public CableCharacteristicsOutsideIecViewModel CableCharacteristics { get; set; }

    public PeriodicOperationConfigureViewModel PeriodicConfiguration { get; }

    /// <summary>
    /// Only IE3 and IE4 are offered, each with its display text.
    /// </summary>
    public Dictionary<MotorEfficiencyClass, string> EfficiencyClasses { get; } =
      new Dictionary<MotorEfficiencyClass, string>
      {
        { MotorEfficiencyClass.Ie3, MotorEfficiencyExtensions.GetEfficiencyText(MotorEfficiencyClass.Ie3) },
        { MotorEfficiencyClass.Ie4, MotorEfficiencyExtensions.GetEfficiencyText(MotorEfficiencyClass.Ie4) },
      };

    public IEnumerable<double> MinimumCrossSectionSelections { get; } = IecConstants.MinimumCrossSectionOptions;


    /// <summary>
    /// Every args member is read with ?., so a null args passes nulls to the base and the fields
    /// instead of failing here; the child view models get Save as their save action so their edits
    /// are saved through this view model.
    /// </summary>
    public DirectOnlineLoadIecConfigViewModel(ElectricalLoadIecViewModelArgs args) :
      base(args?.ElectricalLoad,
        args?.LoadDevice,
        args?.Services,
        args?.SaveCommand, 
        args?.CpdService?.DisclaimerService,
        args?.FeatureService)
    {
      m_CpdService = args?.CpdService;
      m_LoadDataProvider = args?.LoadDataProvider;
      m_InfeedHelper = args?.InfeedHelper;
      CableCharacteristics = new CableCharacteristicsOutsideIecViewModel(args, Save);
      PeriodicConfiguration = new PeriodicOperationConfigureViewModel(args, Save);
    }

    public override void Initialize()
    {
      base.Initialize();

      // Loading the display text and the default-current cache must not count as an edit, hence
      // the disabled saving.
      using (SavingDisabler.DisableScope())
      {
        // Must run before Validate below, since the current validator reads this text.
        SelectedRatedCurrentDisplayString = SelectedRatedCurrent.ToString(CurrentCulture);
        SetDefaultCurrent();
      }

      SetLoadTypeSymbol();
      Validate();
    }

    internal void OnUnloaded()
    {
      // If the typed current never parsed, the model still holds the last good value while the
      // field shows other text; resetting to 0 also rewrites the text to "0" through the
      // SelectedRatedCurrent setter, so both agree when the view closes.
      if (!double.TryParse(SelectedRatedCurrentDisplayString, NumberStyles.Float, CurrentCulture,
        out double currentDoubleValue))
      {
        SelectedRatedCurrent = 0;
      }
    }

    /// <summary>
    /// Stores the new type and saves it as a new plugin command; inside its graph callback the
    /// feeder's controls group is added or reset, when an infeed helper exists, before listeners
    /// are told of the change.
    /// </summary>
    protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType,
      CpdElectricalLoadType newLoadType)
    {
      ElectricalLoad.LoadType = newLoadType;
      SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, graph =>
      {
        m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
        RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
      });
    }

    /// <summary>
    /// Applies a load type change made elsewhere: the data provider adjusts the properties, the
    /// power is snapped again through its setter so current and modes follow, and the view is
    /// refreshed, all without saving; then one save runs against the caller's graph.
    /// </summary>
    public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType,
      CpdElectricalLoadType newLoadType, IGraph graph)
    {
      using (SavingDisabler.DisableScope())
      {
        m_LoadDataProvider.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType);
        SelectedRatedPower = GetNearestPowerValue(SelectedRatedPower);
        Refresh();
      }
      SaveCommand.Execute(graph, ElectricalLoad);
    }

    protected override void OnShowHelpToggled(bool newValue)
    {
      CableCharacteristics.ShowHelp = newValue;
    }

    private void SetLoadTypeSymbol()
    {
      LoadTypeSymbol = new LoadFactory(m_CpdService).GetLoadTypeSymbol(ElectricalLoad);
    }

    /// <summary>
    /// Returns the first entry of RatedPowers that is greater than or equal to ratedPower, or 0
    /// when none is; because 0 comes first, any input of 0 or less maps to 0. Example: with powers
    /// 0, 1100, 1500 an input of 1200 gives 1500 and 2000 gives 0.
    /// </summary>
    private int GetNearestPowerValue(int ratedPower)
    {
      foreach (int power in RatedPowers)
      {
        if ((ratedPower - power) <= 0)
          return power;
      }

      return 0;
    }

    /// <summary>
    /// Announces the new current options, refreshes the default cache for the new power, then
    /// selects that default as the current.
    /// </summary>
    private void SelectCurrentFromPower()
    {
      OnPropertyChanged(nameof(RatedCurrents));
      SetDefaultCurrent();
      SelectedRatedCurrent = m_RatedCurrentDefaultValueForPower;
    }

    /// <summary>
    /// Fills in a power only when a nonzero current is entered and no power is chosen. The power is
    /// written to the model directly rather than through SelectedRatedPower, so the user's current
    /// is not replaced by the default current.
    /// </summary>
    private void SelectPowerFromCurrent()
    {
      if (!SelectedRatedCurrent.IsZero() && SelectedRatedPower == 0)
      {
        int voltage = NetProperties.NominalVoltage.Minimum.GetInt(Unit.Volt);
        ElectricalLoad.Power = IecConstants.GetDefaultPower(voltage, SelectedRatedCurrent, SelectedEfficiencyClass).As(Unit.Watt);

        // Refreshes the default-current cache for the derived power so IsCurrentDefaultValue
        // compares against it.
        SetDefaultCurrent();
        OnPropertyChanged(nameof(SelectedRatedPower));
        OnPropertyChanged(nameof(RatedCurrents));
      }
    }

    private void SetDefaultCurrent()
    {
      int voltage = NetProperties.NominalVoltage.Minimum.GetInt(Unit.Volt);
      // DefaultIfEmpty makes Min return 0 when no default currents exist, instead of throwing on
      // an empty sequence.
      m_RatedCurrentDefaultValueForPower = IecConstants.GetDefaultCurrents(voltage, SelectedRatedPower, SelectedEfficiencyClass).DefaultIfEmpty().Min();
    }

    /// <summary>
    /// With a power chosen, offers only that power's default currents; with power 0, offers every
    /// current listed for the voltage and efficiency class.
    /// </summary>
    private IEnumerable<double> ProvideCurrentOptions()
    {
      int voltage = NetProperties.NominalVoltage.Minimum.GetInt(Unit.Volt);
      if (SelectedRatedPower != 0)
      {
        return IecConstants.GetDefaultCurrents(voltage, SelectedRatedPower, SelectedEfficiencyClass);
      }

      return IecConstants.GetCurrentsFromVoltage(voltage, SelectedEfficiencyClass);
    }
  }

  /// <summary>
  /// Static methods named by the view model's CustomValidation attributes; each casts
  /// context.ObjectInstance to the view model and reports an error as a resource key attached to
  /// one property name.
  /// </summary>
  public static class DirectOnlineLoadIecConfigViewModelValidator
  {
    public static ValidationResult ValidateRatedCurrentDisplayString(object obj,
      ValidationContext context)
    {
      ArgumentValidator.AssertNotNull(() => context);

      var directOnlineLoadIecConfigViewModel = (DirectOnlineLoadIecConfigViewModel) context.ObjectInstance;

      string errorMessageResourceName = null;
      var currentDisplayString = directOnlineLoadIecConfigViewModel.SelectedRatedCurrentDisplayString;
      double currentDoubleValue = 0;
      // A disposed view model leaves the key null and so validates as success.
      if (!directOnlineLoadIecConfigViewModel.IsDisposed)
      {
        if (!double.TryParse(currentDisplayString, NumberStyles.Float,
          directOnlineLoadIecConfigViewModel.CurrentCulture, out currentDoubleValue))
          errorMessageResourceName = "SelectEnterValidValueRequest";
        else
        {
          // When no power is selected and the current is 0, it should not be displayed an error
          if (directOnlineLoadIecConfigViewModel.SelectedRatedPower == 0 && currentDoubleValue.IsZero())
            errorMessageResourceName = null;
          else
          {
            int voltage = directOnlineLoadIecConfigViewModel.NetProperties.NominalVoltage.Minimum
              .AsUnit(Unit.Volt).AsInt();
            int power = directOnlineLoadIecConfigViewModel.SelectedRatedPower;
            var efficiencyClass = directOnlineLoadIecConfigViewModel.SelectedEfficiencyClass;
            
            // The minimum is rounded to three decimals so the bound shown in the message matches
            // the one compared.
            double minimumCurrent = Math.Round(IecConstants.GetMinimumCurrent(power, voltage), 3);
            double maximumCurrent = IecConstants.GetMaximumCurrent(power, voltage);
            // With no power chosen the range runs from the minimum current of the first listed
            // power to the maximum current of the last; FirstOrDefault and LastOrDefault give 0
            // when the list is empty.
            if (power == 0)
            {
              minimumCurrent = Math.Round(IecConstants.GetMinimumCurrent(
                IecConstants.GetPowersFromVoltage(voltage, efficiencyClass).FirstOrDefault(), voltage), 3);
              maximumCurrent = IecConstants.GetMaximumCurrent(
                IecConstants.GetPowersFromVoltage(voltage, efficiencyClass).LastOrDefault(), voltage);
            }


            // Checks run in order: below 0.01 is invalid outright, then the lower bound, then the
            // upper; e.g. 0.005 gets the valid-value message even when the minimum is higher. A
            // bound is appended after "|" in the view model's culture.
            if (currentDoubleValue < 0.01)
              errorMessageResourceName = "SelectEnterValidValueRequest";
            else if (currentDoubleValue < minimumCurrent)
              errorMessageResourceName = "SelectEnterHigherValueRequest" +
                                         "|" + minimumCurrent.ToString(directOnlineLoadIecConfigViewModel.CurrentCulture);
            else if (currentDoubleValue > maximumCurrent)
              errorMessageResourceName = "SelectEnterLowerValueRequest" +
                                         "|" + maximumCurrent.ToString(directOnlineLoadIecConfigViewModel.CurrentCulture);
            else
              errorMessageResourceName = null;
          }
        }
      }

      if (errorMessageResourceName != null)
      {
        return new ValidationResult(errorMessageResourceName,
          new[] {nameof(DirectOnlineLoadIecConfigViewModel.SelectedRatedCurrentDisplayString)});
      }

      return ValidationResult.Success;
    }

    public static ValidationResult ValidateRatedPower(object obj,
      ValidationContext context)
    {
      ArgumentValidator.AssertNotNull(() => context);

      var directOnlineLoadIecConfigViewModel = (DirectOnlineLoadIecConfigViewModel) context.ObjectInstance;
      // Power 0 is in RatedPowers but still fails here, so the user must choose a real power.
      bool stateIsValid = directOnlineLoadIecConfigViewModel.SelectedRatedPower > 0 &&
                          directOnlineLoadIecConfigViewModel.RatedPowers.Contains(directOnlineLoadIecConfigViewModel
                            .SelectedRatedPower);

      if (!stateIsValid)
      {
        return new ValidationResult("SelectValueRequest",
          new[] {nameof(DirectOnlineLoadIecConfigViewModel.SelectedRatedPower)});
      }

      return ValidationResult.Success;
    }

    public static ValidationResult ValidateCableLength(object obj, ValidationContext context)
    {
      ArgumentValidator.AssertNotNull(() => context);

      var directOnlineLoadIecConfigViewModel = (DirectOnlineLoadIecConfigViewModel) context.ObjectInstance;
      bool stateIsValid = false;
      string resource = null;

      // Both bounds are inclusive; the failing bound is appended to the resource key after "|".
      if (directOnlineLoadIecConfigViewModel.SelectedCableLength <
          IecConstants.MinimumCableLength)
      {
        resource = $"SelectEnterHigherValueRequest|{IecConstants.MinimumCableLength}";
      }
      else if (directOnlineLoadIecConfigViewModel.SelectedCableLength >
               IecConstants.MaximumCableLength)
      {
        resource = $"SelectEnterLowerValueRequest|{IecConstants.MaximumCableLength}";
      }
      else
      {
        stateIsValid = true;
      }

      if (!stateIsValid)
      {
        return new ValidationResult(resource,
          new[] {nameof(DirectOnlineLoadIecConfigViewModel.SelectedCableLength)});
      }

      return ValidationResult.Success;
    }
  }
}
