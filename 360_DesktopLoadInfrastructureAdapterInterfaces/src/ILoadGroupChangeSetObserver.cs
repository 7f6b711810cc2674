// The change-set observer of the load groups; 170 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Load.Infrastructure.Adapter.Interfaces;

public interface ILoadGroupChangeSetObserver : IChangeSetObserver
{
}
