// Hand-on for the old Microsoft.Practices.ServiceLocation.ServiceLocator, written from its callers: the served
// CommonServiceLocator package holds the one locator provider; this class only hands callers on to it.
namespace Microsoft.Practices.ServiceLocation
{
    public static class ServiceLocator
    {
        public static CommonServiceLocator.IServiceLocator Current => CommonServiceLocator.ServiceLocator.Current;

        public static bool IsLocationProviderSet => CommonServiceLocator.ServiceLocator.IsLocationProviderSet;

        public static void SetLocatorProvider(CommonServiceLocator.ServiceLocatorProvider newProvider)
            => CommonServiceLocator.ServiceLocator.SetLocatorProvider(newProvider);
    }
}
