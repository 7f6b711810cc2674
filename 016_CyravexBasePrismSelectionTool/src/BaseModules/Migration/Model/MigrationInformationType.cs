/*
 * Lists the kinds of migration messages: info, warning, error and logging.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public enum MigrationInformationType
    {
        Info,
        Warning,
        Error,
        Logging,
    }
}
