/*
 * Enumeration of three abstract sizer axis module kinds: properties, dimension and configure.
 */
namespace Shared.Common.PlugIn.Factories.ProgramModuleFactories;

public enum SizerAxisModule
{
    AbstractProperties,
    AbstractDimension,
    AbstractConfigure
}
