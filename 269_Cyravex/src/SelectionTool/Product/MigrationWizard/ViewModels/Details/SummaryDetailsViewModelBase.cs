/*
 * Base for the summary detail panels: it holds the wizard model, a display ModuleName that starts
 * empty until a subclass sets it, and an IsEnabled flag that notifies bindings only when its value
 * changes.
 */
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Details;

public class SummaryDetailsViewModelBase : ViewModelBase
{
  private bool _isEnabled;

  public SummaryDetailsViewModelBase(MigrationWizardModel migrationWizardModel)
  {
    MigrationWizardModel = migrationWizardModel;
    ModuleName           = "";
  }

  public bool IsEnabled
  {
    get => _isEnabled;
    set
    {
      if (_isEnabled.Equals(value))
      {
        return;
      }

      _isEnabled = value;
      RaisePropertyChanged(nameof(IsEnabled));
    }
  }

  public MigrationWizardModel MigrationWizardModel { get; set; }
  public string               ModuleName           { get; set; }
}
