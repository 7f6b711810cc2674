// FireRulesTypes: which migration phases FireAllRules asserts (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public enum FireRulesTypes
{
    All,
    OptionsOnly,
    MigrationAlternatives,
    MigrateDevices
}
