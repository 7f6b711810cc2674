// Missing type of this part, written from its callers (IPluginCommandFactory, 089's view models): the untyped form of the parameterized command.
namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// A parameterized command whose parameter is any object.
    /// </summary>
    public interface IParamterizedCpdPluginCommand : IParamterizedCpdPluginCommand<object>
    {
    }
}
