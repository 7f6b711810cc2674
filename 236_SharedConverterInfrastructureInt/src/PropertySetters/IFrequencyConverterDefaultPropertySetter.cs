/*
 * Contract for a single call that applies default properties to a SizerFrequencyConverter.
 */
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Converter.Infrastructure.Interfaces.PropertySetters
{
    public interface IFrequencyConverterDefaultPropertySetter
    {
        void SetDefaultProperties(SizerFrequencyConverter sizerConverter);
    }
}
