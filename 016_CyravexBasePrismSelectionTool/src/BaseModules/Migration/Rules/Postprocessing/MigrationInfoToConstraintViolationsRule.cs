/*
 * A concrete postprocessing rule tagged "Info" that, in Then, uses the shared base helper to turn
 * every migration info entry of level Info into a rule constraint violation.
 */
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

[DebuggerDisplay("Info info postprocessing rule")]
public class MigrationInfoToConstraintViolationsRule : MigrationStatusToConstraintViolationsRule
{
    public MigrationInfoToConstraintViolationsRule()
    {
        RuleType = "Info";
    }

    public override void Then()
    {
        base.Then();
        HandleMigrationStatusInfosForLevel(MigrationInformationType.Info);
    }
}
