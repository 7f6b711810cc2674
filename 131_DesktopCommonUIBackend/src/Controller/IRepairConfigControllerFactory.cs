// Factory of the repair-configuration controller of an axis device (converter, motor module, motor); missing from the first commit.
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Creates the repair-configuration controller of a device of the given axis.
/// </summary>
public interface IRepairConfigControllerFactory
{
    IRepairConfigController Create(IAxis axis);
}
