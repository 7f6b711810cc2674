// The change-set observer of the line modules; 140's LineModule.LineModuleChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Converter.Infrastructure.Adapter.Interfaces;

public interface ILineModuleChangeSetObserver : IChangeSetObserver
{
}
