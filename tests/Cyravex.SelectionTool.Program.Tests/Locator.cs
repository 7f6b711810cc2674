/*
 * Answers every service-locator lookup from one dictionary keyed by service type. The keyed
 * lookups ignore their key, and the Try forms behave like the plain ones. An unregistered type
 * gives null, which the generic forms cast to the service type. The all-instances forms wrap the
 * single result in a one-element sequence, so an unregistered type gives a sequence that holds
 * null.
 */
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>The host's service locator, holding the services that the shell's classes ask it for.</summary>
internal sealed class Locator(Dictionary<Type, object> services) : IServiceLocator
{
    public object GetService(Type serviceType) => services.GetValueOrDefault(serviceType);
    public object GetInstance(Type serviceType) => GetService(serviceType);
    public object GetInstance(Type serviceType, string key) => GetService(serviceType);
    public TService GetInstance<TService>() => (TService)GetService(typeof(TService));
    public TService GetInstance<TService>(string key) => GetInstance<TService>();
    public TService TryGetInstance<TService>() => GetInstance<TService>();
    public TService TryGetInstance<TService>(string key) => GetInstance<TService>();
    public IEnumerable<object> GetAllInstances(Type serviceType) => [GetService(serviceType)];
    public IEnumerable<TService> GetAllInstances<TService>() => [GetInstance<TService>()];
}
