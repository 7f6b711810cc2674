// The change-set observer of the loads (constant, load cycle, characteristic, spindle); 170 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Load.Infrastructure.Adapter.Interfaces;

public interface ILoadChangeSetObserver : IChangeSetObserver
{
}
