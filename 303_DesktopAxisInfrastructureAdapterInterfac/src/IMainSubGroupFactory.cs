// Creates a main/sub group under a parent group; 100's MainSubGroupFactory implements it.
using Cyravex.Plugin;

namespace Desktop.Axis.Infrastructure.Adapter.Interfaces;

public interface IMainSubGroupFactory
{
    IExtensibleGroup CreateGroup(IGroup group, string nameId);
}
