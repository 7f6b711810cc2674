/*
 * A concrete postprocessing rule tagged "Error" that, in Then, uses the shared base helper to turn
 * every migration info entry of level Error into a rule constraint violation.
 */
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

[DebuggerDisplay("Error info postprocessing rule")]
public class MigrationErrorToConstraintViolationsRule : MigrationStatusToConstraintViolationsRule
{
    public MigrationErrorToConstraintViolationsRule()
    {
        RuleType = "Error";
    }

    public override void Then()
    {
        base.Then();
        HandleMigrationStatusInfosForLevel(MigrationInformationType.Error);
    }
}
