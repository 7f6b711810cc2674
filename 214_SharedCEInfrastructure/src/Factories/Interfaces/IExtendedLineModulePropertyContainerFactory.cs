/*
 * Declares a factory that turns a line module property container into its extended form.
 */
using Shared.CE.DomainModel;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface IExtendedLineModulePropertyContainerFactory
{
    ExtendedLineModulePropertyContainer Create(LineModulePropertyContainer container);
}
