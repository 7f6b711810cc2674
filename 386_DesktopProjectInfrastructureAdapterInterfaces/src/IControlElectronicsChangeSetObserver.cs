// The project-level change-set observer of the control electronics; 194's ControlElectronicsChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Project.Infrastructure.Adapter.Interfaces;

public interface IControlElectronicsChangeSetObserver : IChangeSetObserver
{
}
