/*
 * Combines the container and resolver contracts and adds registering an instance under a string
 * id.
 */
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    public interface IIoCContainerWrapper : IIoCContainer, IResolver
    {
        void RegisterInstance<T>(string id, T instance);
    }
}
