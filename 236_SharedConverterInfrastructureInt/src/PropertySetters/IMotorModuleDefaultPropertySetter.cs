/*
 * Contract for a single call that applies default properties to a SizerMotorModule.
 */
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Converter.Infrastructure.Interfaces.PropertySetters
{
    public interface IMotorModuleDefaultPropertySetter
    {
        void SetDefaultProperties(SizerMotorModule sizerConverter);
    }
}
