/*
 * An empty class with no members and no base type or interface.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class MigrationPhaseMigrateDevicesFact
{
}
