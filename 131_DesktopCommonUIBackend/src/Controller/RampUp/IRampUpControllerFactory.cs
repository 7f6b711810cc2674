/*
 * Contract that builds a ramp-up controller for one given axis.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

public interface IRampUpControllerFactory
{
    IRampUpController Create(IAxis axis);
}
