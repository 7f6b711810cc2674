/*
 * Resolves instances by interface type, optionally by registered name, and checks whether a name
 * is registered.
 */
namespace Shared.Common.Infrastructure.Commons.InstanceProvider;

public interface IInstanceProvider
{
    TInterface Resolve<TInterface>();

    TInterface Resolve<TInterface>(string registeredName);
    bool IsRegistered<TInterface>(string name);
}
