/*
 * Declares a factory that turns an axis property container into its extended container form.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainServices;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface IExtendedAxisPropertyContainerFactory
{
    ExtendedAxisPropertyContainer Create(AxisPropertyContainer axisPropertyContainer);
}
