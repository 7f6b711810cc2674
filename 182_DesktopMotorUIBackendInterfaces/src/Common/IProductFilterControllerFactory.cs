/*
 * Creates an IProductFilterController for the axis passed to Create.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface IProductFilterControllerFactory
{
    IProductFilterController Create(IAxis axis);
}
