/*
 * Summary page of the migration wizard. It subscribes to the wizard model's MigrationFinished and
 * ClearMigrationResults events and keeps the set of sources reported as finished. After each event
 * it rebuilds MigrationResults from the rules engine's candidates, keeping only finished sources,
 * raises MigrationCandidatesChanged, and recomputes IsEnabled. The page is enabled when every
 * device marked for migration has a result and a project name exists, or when no new project is
 * requested. Dispose releases the engine and collections and unsubscribes from both events.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Text;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.SelectionTool.Product.MigrationWizard.Helper;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels;

public class SummaryViewModel : MigrationAreaViewModelBase
{
  private readonly MigrationWizardModel _migrationWizardModel;
  private RulesEngine _migrationEngine;
  private ObservableCollection<MigrationCandidate> _migrationResults;
  private string _newProjectName;
  private bool _createNewProject = true;
  private IList<Cyravex.Business.SelectionTool.Model.Identifiable> _finishedIdentifiableMigrations = new List<Cyravex.Business.SelectionTool.Model.Identifiable>();

  public SummaryViewModel(RulesEngine migrationRulesEngine,
                          MigrationWizardModel migrationWizardModel)
  {
    _migrationEngine   = migrationRulesEngine;
    _migrationWizardModel = migrationWizardModel;

    // The page stays disabled until RefreshMigrationResults finds its conditions met.
    IsEnabled = false;

    _migrationWizardModel.MigrationFinished += OnMigrationFinished;
    _migrationWizardModel.ClearMigrationResults += OnClearMigrationResults;

    _createNewProject = true;
    // Assigned through the setter, so a default name that is empty or only whitespace is ignored
    // and the field stays null.
    NewProjectName    = MigrationHelper.GetDefaultMigratedProjectName(_migrationWizardModel.SolutionGraph, _migrationWizardModel.TextAppComponent, _migrationWizardModel.Devices);

    RegistCommands();
    Label = _migrationWizardModel.TextAppComponent.GetText("Migration.Summary.Title");
    Icon  = "Result.png";
  }

  public event Action MigrationCandidatesChanged;

  public IEnumerable<RuleConstraintViolation> ConstraintViolations => _migrationEngine.ConstraintViolations;

  public bool CreateNewProject
  {
    get => _createNewProject;
    set
    {
      _createNewProject = value;
      RaisePropertyChanged(nameof(CreateNewProject));
    }
  }

  /// <summary>
  /// Requires at least one device in the wizard model; First throws on an empty list.
  /// </summary>
  protected string DeviceTypeId => _migrationWizardModel.Devices.First().DeviceTypeId;

  public ObservableCollection<MigrationCandidate> MigrationResults => _migrationResults ??= [];

  public string NewProjectName
  {
    get => _newProjectName;
    set
    {
      // Unchanged, null, empty and whitespace-only values are ignored; otherwise the trimmed text
      // is stored. The equality test runs before trimming, so " X" can replace "X" and still raise
      // a notice.
      if (value == _newProjectName)
      {
        return;
      }

      if (string.IsNullOrEmpty(value))
      {
        return;
      }

      var trimmedValue = value.Trim();
      if (string.IsNullOrEmpty(trimmedValue))
      {
        return;
      }

      _newProjectName = trimmedValue;
      RaisePropertyChanged(nameof(NewProjectName));
    }
  }

  public DelegateCommand ResultDoubleClicked { get; set; }

  public MigrationCandidate SelectedMigrationResult { get; set; }

  protected ITextAppComponent TextAppComponent => _migrationWizardModel.TextAppComponent;

  private bool AllMigratableDevicesMigrated()
  {
    // Only devices marked for migration count. With none marked, All returns true.
    IEnumerable<MigratableDevice> migratableDevices = _migrationWizardModel.MigratableDevices.Where(md => md.MigrateDevice);

    // A device counts as migrated when some result's Source equals its Device object.
    return migratableDevices.All(migratableDevice => MigrationResults.Any(cand => cand.Source == migratableDevice.Device));
  }

  public override void Dispose()
  {
    base.Dispose();

    ResultDoubleClicked = null;
    _migrationEngine = null;
    // Cleared before being nulled so bound views get a reset notice.
    _migrationResults?.Clear();
    _migrationResults = null;
    _finishedIdentifiableMigrations = null;
    MigrationCandidatesChanged = null;

    _migrationWizardModel.MigrationFinished -= OnMigrationFinished;
    _migrationWizardModel.ClearMigrationResults -= OnClearMigrationResults;
  }

  private void OnClearMigrationResults()
  {
    // After both lists are cleared, the refresh filters out every candidate, leaving
    // MigrationResults empty, and IsEnabled is recomputed.
    _migrationResults?.Clear();
    _finishedIdentifiableMigrations?.Clear();

    RefreshMigrationResults();
  }

  private void OnMigrationFinished(Cyravex.Business.SelectionTool.Model.Identifiable[] devices)
  {
    // A null or empty report is ignored and triggers no refresh.
    if (devices == null || !devices.Any())
    {
      return;
    }

    // The Contains check keeps each finished source only once across repeated reports.
    foreach (var deviceToAdd in devices.Where(device => !_finishedIdentifiableMigrations.Contains(device)))
    {
      _finishedIdentifiableMigrations.Add(deviceToAdd);
    }

    RefreshMigrationResults();
  }

  private void OnResultDoubleClicked()
  {
    _migrationWizardModel.PublishSwitchToDeviceType(SelectedMigrationResult);
  }

  private void RefreshMigrationResults()
  {
    MigrationResults.Clear();
    // When the engine yields no candidate sequence, the method returns after clearing, so neither
    // the event nor IsEnabled is updated.
    var migrationResults = MigrationRuleHelper.GetMigrationCandidates(_migrationEngine);
    if (migrationResults == null)
    {
      return;
    }

    foreach (MigrationCandidate candidate in migrationResults)
    {
      // Candidates from sources that have not been reported finished are held back.
      if (_finishedIdentifiableMigrations.Contains(candidate.Source))
      {
        MigrationResults.Add(candidate);
      }
    }

    MigrationCandidatesChanged?.Invoke();

    // For example, with two devices marked and a result for only one, the page stays disabled. If
    // CreateNewProject is false, the project name is ignored.
    IsEnabled = AllMigratableDevicesMigrated() && (!string.IsNullOrEmpty(NewProjectName) || !CreateNewProject);
  }
    
  public void RegistCommands()
  {
    // Replaces the command object on each call; the constructor calls this once.
    ResultDoubleClicked = new DelegateCommand(OnResultDoubleClicked);
  }
}
