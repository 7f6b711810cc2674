// The change-set observer of the multi-axis groups; 186 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Multiaxis.Adapter.Interfaces;

public interface IMultiAxisChangeSetObserver : IChangeSetObserver
{
}
