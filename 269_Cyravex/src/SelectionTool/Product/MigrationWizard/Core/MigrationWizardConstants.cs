/*
 * Holds two wizard enums: the page step direction, with values -1 and 1, and the kind of
 * migration.
 */
namespace Cyravex.SelectionTool.Product.MigrationWizard.Core;

public class MigrationWizardConstants
{
  public enum PageDirection
  {
    Back = -1,
    Next = 1
  }

  public enum MigrationTypes
  {
    DeviceType = 0,
    Device     = 1
  }
}
