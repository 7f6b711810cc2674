/*
 * Warnings panel of the migration summary: it stores the rule constraint violations, puts their
 * count into the localized title, and is enabled only when at least one violation exists.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Details;

public class SummaryWarningDetailsViewModel : SummaryDetailsViewModelBase
{
  public SummaryWarningDetailsViewModel(MigrationWizardModel      migrationWizardModel,
                                        IEnumerable<RuleConstraintViolation> ruleConstraintViolations) : base(migrationWizardModel)
  {
    Init(ruleConstraintViolations);
  }

  public IEnumerable<RuleConstraintViolation> RuleConstraintViolations { get; set; }

  private void Init(IEnumerable<RuleConstraintViolation> ruleConstraintViolations)
  {
    // Reuses the argument if it is already a list; otherwise it copies the sequence once, so Count
    // and Any do not enumerate it again.
    IList<RuleConstraintViolation> ruleConstraintViolationsAsList = ruleConstraintViolations as IList<RuleConstraintViolation> ?? ruleConstraintViolations.ToList();
    RuleConstraintViolations = ruleConstraintViolationsAsList;
    string unformattedModuleName = MigrationWizardModel.TextAppComponent.GetText("Migration.Result.WarningsDetails");
    // The violation count fills the first format placeholder of the localized text; for example, 3
    // violations put 3 there.
    ModuleName = string.Format(unformattedModuleName, ruleConstraintViolationsAsList.Count);
    IsEnabled  = RuleConstraintViolations.Any();
  }
}
