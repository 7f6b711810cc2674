/*
 * Popup showing the migration log's file name, with a command that opens Explorer with the log
 * file selected. The command exists only after Refresh registers it and is set to null again by
 * Reset.
 */
using System.IO;
using Cyravex.Base;
using Cyravex.Logging;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Popups;

internal class MigrationLogViewModel : BasePopupViewModel
{
  private readonly string _logFilePath;

  public MigrationLogViewModel(string logFilePath)
  {
    _logFilePath = logFilePath;
  }

  /// <summary>
  /// Returns null for a null or empty path; otherwise returns only the file name, without its
  /// folder.
  /// </summary>
  public string LogFileName => string.IsNullOrEmpty(_logFilePath) ? null : Path.GetFileName(_logFilePath);

  public DelegateCommand OpenLogFilePathCommand { get; private set; }

  private bool OnOpenLogFilePathCommandCanExecute()
  {
    // File existence is checked whenever the command is queried, so a missing log disables the
    // command.
    return !string.IsNullOrEmpty(_logFilePath) && File.Exists(_logFilePath);
  }

  private void OnOpenLogFilePathCommandExecute()
  {
    // Checked again because the file can disappear between the can-execute query and execution.
    if (!File.Exists(_logFilePath))
    {
      return;
    }

    try
    {
      // The path is quoted so that paths containing spaces reach Explorer as one argument.
      ProcessHelper.StartProcess("explorer.exe", $"/select,\"{_logFilePath}\"");
    }
    catch (Exception ex)
    {
      // A launch failure is logged and not rethrown, so the popup stays open.
      GLog.Error(this, new Exception("file path could not open.", ex));
    }
  }

  public override void Refresh()
  {
    base.Refresh();

    RegistCommands();
  }

  protected override void RegistCommands()
  {
    base.RegistCommands();

    OpenLogFilePathCommand = new DelegateCommand(OnOpenLogFilePathCommandExecute, OnOpenLogFilePathCommandCanExecute);
  }

  public override void Reset()
  {
    // The command is removed before the base reset runs.
    UnregistCommands();

    base.Reset();
  }

  protected override void UnregistCommands()
  {
    base.UnregistCommands();

    OpenLogFilePathCommand = null;
  }
}
