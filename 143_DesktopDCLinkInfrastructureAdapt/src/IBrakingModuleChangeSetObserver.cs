// The change-set observer of the BrakingModule devices; 149 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.DCLink.Infrastructure.Adapter;

public interface IBrakingModuleChangeSetObserver : IChangeSetObserver
{
}
