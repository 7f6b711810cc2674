/*
 * A concrete postprocessing rule tagged "Warning" that, in Then, uses the shared base helper to
 * turn every migration info entry of level Warning into a rule constraint violation.
 */
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

[DebuggerDisplay("Warning info postprocessing rule")]
public class MigrationWarningToConstraintViolationsRule : MigrationStatusToConstraintViolationsRule
{
    public MigrationWarningToConstraintViolationsRule()
    {
        RuleType = "Warning";
    }

    public override void Then()
    {
        base.Then();
        HandleMigrationStatusInfosForLevel(MigrationInformationType.Warning);
    }
}
