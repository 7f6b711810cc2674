/*
 * Plain data holder for a named parameter with an optional numeric Value and a SigDigit byte.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V4_0_6VersionObjects;

public class ProjectParameterValue
{
   public string Name { get; set; } = null!;

   public double? Value { get; set; }

   public byte SigDigit { get; set; }
}
