/*
 * Wraps a Device for the migration wizard with its name and a bindable flag that marks whether it
 * should be migrated. The flag starts true and raises a change notice only when its value actually
 * changes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Core;

public class MigratableDevice : ViewModelBase
{
  private bool _migrateDevice;

  public MigratableDevice(Device device)
  {
    Device        = device;
    Name          = device.Name;
    MigrateDevice = true;
  }

  public Device Device { get; private set; }

  public bool MigrateDevice
  {
    get => _migrateDevice;
    set
    {
      if (value.Equals(_migrateDevice))
      {
        return;
      }

      _migrateDevice = value;
      RaisePropertyChanged(nameof(MigrateDevice));
    }
  }

  public string Name { get; private set; }
}
