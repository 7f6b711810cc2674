/*
 * A listener that can be registered and unregistered.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface ITstListener
{
    void Register();
    void Unregister();
}
