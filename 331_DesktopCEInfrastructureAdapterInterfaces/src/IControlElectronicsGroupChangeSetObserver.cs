// The change-set observer of the control-electronics groups; 115's ControlElectronics.ControlElectronicsGroupChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.CE.Infrastructure.Adapter.Interfaces;

public interface IControlElectronicsGroupChangeSetObserver : IChangeSetObserver
{
}
