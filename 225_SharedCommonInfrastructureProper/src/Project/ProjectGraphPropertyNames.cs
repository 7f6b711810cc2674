/*
 * Holds the property name for project migration code exceptions. The class is not static, but its
 * constant is read through the type name.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Project;

public class ProjectGraphPropertyNames
{
    public const string MigrationCodeExceptions = "MigrationCodeExceptions";
}
