/*
 * A base for rules that fire only in the device-migration phase; When adds to the inherited
 * conditions the requirement that a MigrationPhaseMigrateDevicesFact is present.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;

public class BaseCreateMigrationRule : BaseMigrationRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        MigrationPhaseMigrateDevicesFact? migratePhase = FactLocator.Resolve<MigrationPhaseMigrateDevicesFact>(this).FirstOrDefault();
        if (null == migratePhase)
        {
            return false;
        }

        return true;
    }
}
