// Stand-in for Prism's Microsoft.Practices.Prism.UnityExtensions.UnityContainerHelper, written from its callers:
// TryResolve gives the resolved instance, or default when the container cannot build it.
using Unity;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public static class UnityContainerHelper
    {
        public static bool IsTypeRegistered(this IUnityContainer container, Type type) => container.IsRegistered(type);

        public static T TryResolve<T>(this IUnityContainer container)
        {
            var result = TryResolve(container, typeof(T));
            return result != null ? (T)result : default;
        }

        public static object TryResolve(this IUnityContainer container, Type typeToResolve)
        {
            try
            {
                return container.Resolve(typeToResolve);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
