// The change-set observer of the cables; 106 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Cable.Infrastructure.Adapter.Interfaces;

public interface ICableChangeSetObserver : IChangeSetObserver
{
}
