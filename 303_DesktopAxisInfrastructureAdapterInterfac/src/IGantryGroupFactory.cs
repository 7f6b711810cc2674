// Creates a gantry group under a parent group; 100's GantryGroupFactory implements it.
using Cyravex.Plugin;

namespace Desktop.Axis.Infrastructure.Adapter.Interfaces;

public interface IGantryGroupFactory
{
    IExtensibleGroup CreateGroup(IGroup group, string nameId);
}
