/*
 * Exposes the load's periodic operation settings as bindable properties: starting current factor,
 * application motor current, switching cycles per hour, startup time and on-time percentage. Each
 * property reads and writes the model's PeriodicOperationConfiguration directly. Save runs the
 * callback supplied by the owning view model, which also writes the application motor current here
 * when its rated current or operating mode changes. The application current and startup time are
 * checked by PeriodicConfigurationRanges.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels
{
  public class PeriodicOperationConfigureViewModel : ConfigPageViewModel
  {
    private readonly Action m_SaveAction;
    private bool m_ExpandPeriodicConfiguration;
    public ElectricalLoadIecModel ElectricalLoad { get; }

    public PeriodicConfigurationRanges PeriodicConfigurationRanges { get; set; } = new PeriodicConfigurationRanges();

    /// <summary>
    /// Re-read from ElectricalLoad on each access, so the properties follow whatever configuration
    /// object the load holds at that moment.
    /// </summary>
    public LoadPeriodicOperationConfiguration OperationConfiguration => ElectricalLoad.PeriodicOperationConfiguration;

    public bool ExpandPeriodicConfiguration
    {
      get => m_ExpandPeriodicConfiguration;
      set => SetAndNotify(ref m_ExpandPeriodicConfiguration, value, nameof(this.ExpandPeriodicConfiguration));
    }

    [ShouldTriggerSave]
    public double SelectedStartingCurrentFactor
    {
      get => OperationConfiguration.StartingCurrentFactor;
      set
      {
        OperationConfiguration.StartingCurrentFactor = value;
        OnPropertyChanged(nameof(this.SelectedStartingCurrentFactor));
      }
    }

    [ShouldTriggerSave]
    [CustomValidation(typeof(PeriodicConfigurationRanges),
      nameof(PeriodicConfigurationRanges.ValidateApplicationMotorCurrent))]
    public double SelectedApplicationMotorCurrent
    {
      get => OperationConfiguration.ApplicationMotorCurrent;
      set
      {
        OperationConfiguration.ApplicationMotorCurrent = value;
        OnPropertyChanged(nameof(this.SelectedApplicationMotorCurrent));
      }
    }

    [ShouldTriggerSave]
    public int SelectedSwitchingCyclesPerHour
    {
      get => OperationConfiguration.SwitchingCyclesPerHour;
      set
      {
        OperationConfiguration.SwitchingCyclesPerHour = value;
        OnPropertyChanged(nameof(this.SelectedSwitchingCyclesPerHour));
      }
    }

    [ShouldTriggerSave]
    [CustomValidation(typeof(PeriodicConfigurationRanges),
      nameof(PeriodicConfigurationRanges.ValidatePeriodicTimingConditions))]
    public double SelectedStartupTime
    {
      get => OperationConfiguration.StartupTime;
      set
      {
        OperationConfiguration.StartupTime = value;
        OnPropertyChanged(nameof(this.SelectedStartupTime));
      }
    }

    [ShouldTriggerSave]
    public double SelectedOnTimePercentage
    {
      get => OperationConfiguration.OnTimePercentage;
      set
      {
        OperationConfiguration.OnTimePercentage = value;
        OnPropertyChanged(nameof(this.SelectedOnTimePercentage));
      }
    }

    /// <summary>
    /// Culture and session storage come from the backend services; with null args or services both
    /// are passed as null.
    /// </summary>
    public PeriodicOperationConfigureViewModel(ElectricalLoadIecViewModelArgs args, Action saveAction) :
      base(args?.Services?.Backend.CultureProvider.GetCurrentCulture(), 
        args?.Services?.Backend.SessionStorage)
    {
      ElectricalLoad = args?.ElectricalLoad;
      m_SaveAction = saveAction;
      // The panel starts expanded; Initialize runs last, after ElectricalLoad and the save action
      // are assigned.
      ExpandPeriodicConfiguration = true;
      Initialize();
    }

    /// <summary>
    /// Does no saving itself and only forwards to the callback given by the owning view model.
    /// </summary>
    public override void Save()
    {
      m_SaveAction();
    }
  }
}
