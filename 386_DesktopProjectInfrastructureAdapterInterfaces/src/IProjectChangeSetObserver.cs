// The change-set observer of the project; 194's ProjectChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Project.Infrastructure.Adapter.Interfaces;

public interface IProjectChangeSetObserver : IChangeSetObserver
{
}
